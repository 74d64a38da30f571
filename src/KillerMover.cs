/*
 * Adds 0.05 to the x velocity on every physics step, so the object keeps speeding up to the right,
 * and destroys it once its x passes 20.
 */
using UnityEngine;

public class KillerMover : MonoBehaviour {

    Rigidbody2D rig;
	// Use this for initialization
	void Start () {
        rig = this.GetComponent<Rigidbody2D>();
    }
	
	void FixedUpdate () {
        rig.velocity = rig.velocity + new Vector2(0.05f, 0);
        if(this.transform.position.x>20) Destroy(this.gameObject);
	}
}
