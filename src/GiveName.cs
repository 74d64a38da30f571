/*
 * Asks for a player name once: Start shows the "top" object instead of the prompt when a name is
 * already stored, and OKButton checks the Text on this object before saving it along with
 * "haveName".
 */
using UnityEngine;
using UnityEngine.UI;

public class GiveName : MonoBehaviour {
    Text text;
    public Text info;
    public GameObject NoName;
    public GameObject top;
    // Use this for initialization
    void Start ()
    {
        if (PlayerPrefs.GetString("name").Length > 0)
        {
            top.SetActive(true);
            NoName.SetActive(false);
        }
        text = GetComponent<Text>();
    }
    
    public void OKButton()
    {
        // Empty names and names containing '@', '=', '&' or a space are refused, and nothing is
        // saved in that case.
        if (text.text.Contains("@") || text.text.Contains("=") || text.text.Contains("&") || text.text.Contains(" ") || text.text.Length <= 0)
        {
            info.text = "名字含有特殊字符";
        }
        else
        {
            PlayerPrefs.SetString("name", text.text);
            PlayerPrefs.SetInt("haveName", 1);
            NoName.SetActive(false);
            top.SetActive(true);
        }
    }
}
