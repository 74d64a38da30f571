/*
 * Flies horizontally at speed (default 6, positive is rightward) and destroys itself while
 * overlapping anything tagged "ground" or "player".
 */
using UnityEngine;

public class bullet_enemy : MonoBehaviour {

    public float speed = 6f;
	// Use this for initialization
	void Start () {
        this.GetComponent<Rigidbody2D>().velocity = new Vector2(speed,0);
    }
	
    void OnTriggerStay2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            case "ground":
                Destroy(this.gameObject);
                break;
            case "player":
                Destroy(this.gameObject);
                break;
        }
    }
}
