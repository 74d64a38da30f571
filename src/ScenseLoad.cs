/*
 * Splash screen: after 1.5 seconds the logo's alpha falls by 0.8 per second, so an opaque logo
 * fades out in 1.25 seconds, and once alpha reaches 0 the "mainTable" scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScenseLoad : MonoBehaviour {
    float totalTime;

    public Image logo;
	
	// Update is called once per frame
	void Update () {
        totalTime += Time.deltaTime;
        if (totalTime >= 1.5)
        {
            logo.color -= new Color(0, 0, 0, 0.8f * Time.deltaTime);
            if (logo.color.a <= 0)
            {
                SceneManager.LoadScene("mainTable");
            }
        }
    }
}
