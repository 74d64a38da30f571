/*
 * Game-over panel for the second mode, keeping its best score and upload state under "score2" and
 * "scoreOnline2" and restarting "main 2". When the car or the plane hits zero HP, it freezes play
 * once, shows the score and handles a new record. It then slides down each physics step until it
 * passes its anchor and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;


public class GameOver_2 : MonoBehaviour
{
    public Blur Blur;
    public Text score, text;
    public GameObject NEW_score;
    public Car car;
    private Control control;
    public GameObject enemeyManager;
    RectTransform rectTransform;
    private bool isOver = false;
    void Start()
    {
        // Requires the spawned plane to exist when Start runs.
        control = GameObject.Find("Plane(Clone)").GetComponent<Control>();
        rectTransform = GetComponent<RectTransform>();
    }


    void FixedUpdate()
    {
        if (car.HP <= 0 || control.HP <= 0)
        {
            // Repeats every step while sliding; the unlock key is only set once.
            duty();
            if (isOver == false)
            {
                car.enabled = false;
                control.enabled = false;
                score.gameObject.GetComponent<Score>().enabled = false;
                this.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                text.enabled = true;
                Blur.enabled = true;
                text.text = "SCORE:" + score.text;
                enemeyManager.SetActive(false);
                isOver = true;
                // A new record is posted only when a name has been saved; otherwise it is marked
                // as not yet uploaded.
                if (score.gameObject.GetComponent<Score>().score_final > PlayerPrefs.GetInt("score2"))
                {
                    PlayerPrefs.SetInt("score2", score.gameObject.GetComponent<Score>().score_final);
                    NEW_score.SetActive(true);
                    if (PlayerPrefs.GetInt("haveName") == 1)
                    {
                        StartCoroutine(SendPost(PlayerPrefs.GetString("name"), score.gameObject.GetComponent<Score>().score_final));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("scoreOnline2", 0);
                    }
                }
            }
            // Moves 900 units per second downward until anchoredPosition.y goes below zero.
            if (rectTransform.anchoredPosition.y >= 0)
            {
                rectTransform.position -= new Vector3(0, 900 * Time.deltaTime, 0);

            }
            else
            {
                this.enabled = false;

            }
        }
    }

    public void rePlay()
    {
        SceneManager.LoadScene("main 2");
    }

    public void backTable()
    {
        SceneManager.LoadScene("mainTable");
    }
    /// <summary>
    /// Sends the name, the score and IC, where a score of 2000 gives (6000 + 62) % 100 - 1 = 61. An
    /// error sets the upload flag to 0 and an exact "Y" sets it to 1; other replies leave it
    /// unchanged.
    /// </summary>
    IEnumerator SendPost(string name,int score)
    {
        WWWForm data = new WWWForm();
        int IC = (3 * score + 62) % 100 - 1;
        data.AddField("name", name);
        data.AddField("score", score.ToString());
        data.AddField("IC", IC.ToString());
        WWW postData = new WWW("http://scores.example/score2", data);
        yield return postData;
        if(postData.error!=null)
        {
            PlayerPrefs.SetInt("scoreOnline2", 0);
        }
        else if(postData.text=="Y")
        {
            PlayerPrefs.SetInt("scoreOnline2", 1);
        }
    }

    private void duty()
    {
        // Shares the "blue" flag with the first mode, set on reaching 2000 points.
        if (PlayerPrefs.GetInt("blue") == 0 && score.gameObject.GetComponent<Score>().score_final >= 2000)
        {
            PlayerPrefs.SetInt("blue", 1);
        }
    }

}
