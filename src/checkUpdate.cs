/*
 * Checks for a newer version: SendGet fetches a version string and, if it differs from v, shows
 * button and starts getLog to fill logText; showLog toggles the log panel. Network errors in
 * either request are ignored, leaving the button hidden or the log text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class checkUpdate : MonoBehaviour {
    public string v;
    public GameObject button;
    public GameObject log;
    public Text logText;
    // Use this for initialization
    void Start () {
        StartCoroutine(SendGet());
    }

    IEnumerator SendGet()
    {
        WWW getData = new WWW("http://game-server.example/test/getv.txt");
        yield return getData;
        if (getData.error != null)
        {

        }
        else
        {
            string data = getData.text;
            // The comparison is an exact string match, so any extra character in the fetched text,
            // such as a trailing newline, counts as different.
            if (data != v)
            {
                button.SetActive(true);
                StartCoroutine(getLog());
            }
        }

    }
    IEnumerator getLog()
    {
        WWW getData = new WWW("http://game-server.example/test/log.txt");
        yield return getData;
        if (getData.error != null)
        {
        }
        else
        {
            logText.text = getData.text;
        }

    }
    public void showLog()
    {
        if(log.activeSelf)
            log.SetActive(false);
        else
            log.SetActive(true);

    }
}
