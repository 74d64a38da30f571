/*
 * Background cloud that drifts left one unit per second and destroys itself once it passes x =
 * -13.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    Vector2 speed = new Vector2(-1, 0);

    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = speed;
    }


    void FixedUpdate()
    {
        if (transform.position.x < -13)
        {
            Destroy(gameObject);
        }
    }
}
