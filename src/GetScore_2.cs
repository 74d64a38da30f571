/*
 * Shows the best score saved under "score2" when it starts, or 0 if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetScore_2 : MonoBehaviour
{
   
    Text text;
    void Start()
    {
       text = GetComponent<Text>();
        text.text = "your best score:" + PlayerPrefs.GetInt("score2").ToString();
    }

    
}
