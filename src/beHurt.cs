/*
 * Temporary invulnerability after a hit. While enabled, it tags the object "hurt" and flips the
 * sprite alpha down 0.5 and back up every flashSpaceTime. After protectTime it restores opaque
 * white and the "player" tag, resets its timers and disables itself, so enabling it again starts a
 * fresh cycle.
 */
using UnityEngine;

public class beHurt : MonoBehaviour {
    public float protectTime;
    public float flashSpaceTime;
    float totalTime, OverTime;
    SpriteRenderer render;
    bool isHurt;
    float t=-0.5f;
    // Use this for initialization
    void Start () {
        render = GetComponent<SpriteRenderer>();
    }
	
	void Update () {
        if (!isHurt)
        {
            this.gameObject.tag = "hurt";
            isHurt = true;
        }
        totalTime += Time.deltaTime;
        OverTime += Time.deltaTime;
        if(totalTime >= flashSpaceTime)
        {
            // t alternates sign, so alpha goes 1, 0.5, 1, 0.5 across flashes.
            render.color += new Color(0, 0, 0, t);
            t = -t;
            totalTime = 0;
        }
        if(OverTime >= protectTime)
        {
            render.color = new Color(1, 1, 1, 1);
            this.gameObject.tag = "player";
            totalTime = 0;OverTime = 0;t = -0.5f;
            isHurt = false;
            this.enabled = false;
        }
	}
}
