/*
 * Spawns buff at position every spaceTime seconds; the timer is reset to 0 rather than reduced, so
 * any overshoot is dropped.
 */
using UnityEngine;

public class SendBuff : MonoBehaviour {
    public GameObject buff;
    public float spaceTime;
    private float tTime;
    public Vector3 position;
	void FixedUpdate () {
        tTime += Time.deltaTime;
	    if(tTime >= spaceTime)
        {
            Instantiate(buff, position, new Quaternion(0, 0, 0, 0));
            tTime = 0;
        }
	}
}
