/*
 * Player projectile whose direction is fixed once at spawn from num; it destroys itself on any
 * ground tag, and on an enemy it also leaves a bang effect where it hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed = 6;
    public int num = 1;
    public GameObject bang;

    void Start()
    {
        // num 1 flies straight, while 2 and 3 add a vertical speed of 2 up or down for angled
        // shots; any other value leaves the velocity unset.
        switch (num)
        {
            case 1:
                GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);//设置速度
                break;
            case 2:
                GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 2);
                break;
            case 3:
                GetComponent<Rigidbody2D>().velocity = new Vector2(speed, -2);
                break;
        }


    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            case "ground":
                Destroy(this.gameObject);
                break;
            case "enemy":
                Destroy(this.gameObject);
                // Destroy takes effect at the end of the frame, so this transform's position is
                // still valid for placing the effect.
                Instantiate(bang, this.transform.position, new Quaternion(0, 0, 0, 0));
                break;
            case "ground_2":
                Destroy(this.gameObject);
                break;


        }
    }
}
