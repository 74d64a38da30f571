/*
 * Falls straight down at speed from Start. It destroys itself while overlapping a trigger contact
 * tagged "ground" or "player"; other tags are ignored.
 */
using UnityEngine;

public class bomb : MonoBehaviour {

    public float speed;

    // Use this for initialization
    void Start () {
        this.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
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
