/*
 * Moves a ground segment left at 1.5 units per second. Once it passes x = -28 it decrements
 * MapManage.MapNum and destroys itself, and that decrement is what makes MapManage spawn the next
 * segment.
 */
using UnityEngine;

public class MapDestory : MonoBehaviour {

    Transform map;
    MapManage mapManage;
    Vector2 speed = new Vector2(-1.5f, 0);
    // Use this for initialization
    void Start () {
        mapManage = GameObject.Find("MapManager").GetComponent<MapManage>();
        map = this.gameObject.transform;
        this.GetComponent<Rigidbody2D>().velocity = speed;
    }
	
	void FixedUpdate () {
	    if(map.position.x < -28f)
        {
            mapManage.MapNum--;
            Destroy(this.gameObject);
        }
	}
}
