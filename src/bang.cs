using UnityEngine;

public class bang : MonoBehaviour {
    SpriteRenderer render;
	// Use this for initialization
	void Start () {
        render = GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
	    // The object is removed when its animation shows the sprite named enemy_pic_21, so the
	    // animation must reach that frame.
	    if(render.sprite.name == "enemy_pic_21")
        Destroy(this.gameObject);
	}
}
