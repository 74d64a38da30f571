/*
 * Game-over panel. Once the car or the plane reaches zero HP, it freezes play, shows the score,
 * and saves and tries to post a new best. The setup runs once under isOver. The unlock check and
 * the downward slide repeat each physics step until the panel passes its anchor and the component
 * disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;


public class GameOver : MonoBehaviour
{
    public Blur Blur;//模糊效果
    public Text score,text;
    public GameObject NEW_score;
    public Car car;
    private Control control;
    public GameObject enemeyManager;
    RectTransform rectTransform;
    private bool isOver=false;
    void Start()
    {
        // The spawned plane must exist before Start.
        control = GameObject.Find("Plane(Clone)").GetComponent<Control>();
        rectTransform = GetComponent<RectTransform>();
    }


    void FixedUpdate()
    {
        if (car.HP <= 0 || control.HP <= 0)
        {
            // Runs each step while the panel slides, but writes its flag only once.
            duty();//完成任务
            if (isOver == false)
            {
                car.enabled = false;//主车停下
                control.enabled = false;//我方战机停下
                score.gameObject.GetComponent<Score>().enabled = false;//记分员停下
                this.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                text.enabled = true;
                Blur.enabled = true;//模糊开启
                text.text = "SCORE:"+score.text;
                enemeyManager.SetActive(false);//敌方军团撤掉
                isOver = true;
                // The best score is kept under "score". A new record is uploaded only when a name
                // has been saved; otherwise it is marked as not online.
                if (score.gameObject.GetComponent<Score>().score_final > PlayerPrefs.GetInt("score"))//刷新纪录
                {
                    PlayerPrefs.SetInt("score", score.gameObject.GetComponent<Score>().score_final);
                    NEW_score.SetActive(true);
                    if(PlayerPrefs.GetInt("haveName")==1)
                    {
                        StartCoroutine(SendPost(PlayerPrefs.GetString("name"), score.gameObject.GetComponent<Score>().score_final));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("scoreOnline", 0);//本地记录
                    }
                }
            }
            // Slides down 900 units per second until anchoredPosition.y drops below zero;
            // disabling this component then ends the whole routine.
            if (rectTransform.anchoredPosition.y >= 0)
            {
                rectTransform.position -= new Vector3(0, 900 * Time.deltaTime, 0);//UI向下滑

            }
            else
            {
                this.enabled = false;

            }
        }
    }

    public void rePlay()
    {
        SceneManager.LoadScene("main");//重开
    }

    public void backTable()
    {
        SceneManager.LoadScene("mainTable");
    }


    /// <summary>
    /// Posts the name, the score and a derived IC value; for example, a score of 1200 gives (3600 +
    /// 62) % 100 - 1 = 61. A request error marks the score as not uploaded, and an exact "Y" reply
    /// marks it uploaded. Any other reply leaves the flag unchanged.
    /// </summary>
    IEnumerator SendPost(string name, int score)
    {
        WWWForm data = new WWWForm();
        int IC = (3 * score + 62) % 100 - 1;
        data.AddField("name", name);
        data.AddField("score", score.ToString());
        data.AddField("IC", IC.ToString());
        WWW postData = new WWW("http://scores.example/score", data);
        yield return postData;
        if (postData.error != null)
        {
            PlayerPrefs.SetInt("scoreOnline", 0);//分数没上传，下次游戏结束在上传
        }
        else if (postData.text == "Y")//分数已上传至服务器
        {
            PlayerPrefs.SetInt("scoreOnline", 1);
        }
    }
    private void duty()//完成任务
    {
        // Sets the "blue" flag once a run ends with at least 2000 points.
        if (PlayerPrefs.GetInt("blue") == 0 && score.gameObject.GetComponent<Score>().score_final >= 2000)
        {
            PlayerPrefs.SetInt("blue", 1);
        }
    }

}
