/*
 * Pickup that drifts left at speed and destroys itself on touching the player's plane, matched by
 * name whether spawned or placed in the scene, or anything tagged ground.
 */
using UnityEngine;

public class BuffMove : MonoBehaviour
{
    public float speed;

    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, 0);
    }

    
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.name=="Plane(Clone)"||collision.name=="Plane")
        {
            Destroy(this.gameObject);
        }

        if (collision.tag == "ground")
        {
            Destroy(this.gameObject);
        }
    }
}
