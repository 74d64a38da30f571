using UnityEngine;

public class about : MonoBehaviour {

    RectTransform rectTrans;
    float speed = 50f;

	// Use this for initialization
	void Start () {
        rectTrans = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
        // Scrolls at 50 units/s and disables itself once y reaches 1092.
        rectTrans.anchoredPosition += new Vector2(0, speed * Time.deltaTime);
        if (rectTrans.anchoredPosition.y >= 1092)
            this.enabled = false;
	}
}
