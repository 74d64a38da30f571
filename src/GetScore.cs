/*
 * Shows the best score saved under "score" when it starts, or 0 if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetScore : MonoBehaviour
{
   
    Text text;
    void Start()
    {
       text = GetComponent<Text>();
        text.text = "your best score:" + PlayerPrefs.GetInt("score").ToString();//显示分数
    }

    
}
