/*
 * Rotates the object about z every spaceTime seconds by a growing step, 46 then 47 degrees and so
 * on, because angle is incremented before use, and destroys it after duration seconds.
 */
using UnityEngine;

public class bang_blue_rorat : MonoBehaviour {
    public float duration;
    public float spaceTime;
    float totalTime, totalTime2;
    int angle = 45;
	// Update is called once per frame
	void Update () {
        totalTime += Time.deltaTime;
        totalTime2 += Time.deltaTime;
        if (totalTime2 >= spaceTime)
        {
            transform.Rotate(0, 0, angle += 1);
            totalTime2 = 0;
        }
        if (totalTime >= duration)
            Destroy(this.gameObject);
    }
}
