/*
 * Enemy bullet that reacts to the player's position for the first followTime seconds and destroys
 * itself on contact with "ground" or "player" tags.
 */
using UnityEngine;

public class bullet_enemy_follow : MonoBehaviour {

    public float speed = 6f;
    public float followTime;
    float totalTime;
    GameObject player;
    // Use this for initialization
    void Start () {
        // "Plane(Clone)" is tried first, then "Plane"; if neither exists, player stays null.
        player = GameObject.Find("Plane(Clone)");
        if (player == null)
            player = GameObject.Find("Plane");

    }
	
	void FixedUpdate () {
        totalTime += Time.deltaTime;
        // After followTime, no steering happens and the bullet keeps whatever velocity it last
        // had.
        if(totalTime<=followTime)
        {
            // While the bullet is right of the player's x minus 0.5, MoveTowards with a negative
            // step moves it directly away from the player by speed*deltaTime, 0.12 per step at
            // speed 6 and deltaTime 0.02. At or left of that line, its velocity is set to (speed,
            // 0).
            if(this.gameObject.transform.position.x > player.transform.position.x - 0.5f)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * (-1) * Time.deltaTime);
            }
            else
            {
                this.GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
            }

        }
        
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
