/*
 * Gives its object a timed shield: getShield shows the sprite, enables the box and restarts the
 * count, and Update turns both off once duration seconds have passed while the sprite is showing.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
    public float duration;
    float totalTime;
    SpriteRenderer render;
    Collider2D box;
	// Use this for initialization
	void Start () {
        render = GetComponent<SpriteRenderer>();
        box = GetComponent<Collider2D>();
    }

    public void getShield()
    {
        render.enabled = true;
        box.enabled = true;
        totalTime = 0;
    }

	void Update () {
        if (render.enabled)
        {
            totalTime += Time.deltaTime;
            if (totalTime >= duration)
            {
                render.enabled = false;
                box.enabled = false;
            }
        }
	}
}
