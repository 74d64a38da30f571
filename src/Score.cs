/*
 * Score grows by 8 per second over physics steps and is shown truncated; after 2.5 seconds both
 * the text and score_final read 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

    public float score;
    Text text;
    public int score_final;
    // Use this for initialization
    void Start () {
        text = this.GetComponent<Text>();
        text.text = "0";
    }
	
	void FixedUpdate () {
        score = score + Time.deltaTime * 8;
        text.text = ((int)score).ToString() ;
        score_final = (int)score;
    }
}
