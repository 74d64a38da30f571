/*
 * Downloads a leaderboard from the server, parses it into up to 100 name and score pairs, and
 * shows it ten rows per page with previous and next buttons. Start launches the GET and, when a
 * name is stored but "scoreOnline" is not 1, also a POST of the local "score"; the two coroutines
 * run independently of each other. SendGet fills ScoreInfo and leaves i at the index of the last
 * parsed entry, which showScore, nextButton and lastButton use to find the last page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GetWorldScore : MonoBehaviour
{
    public Text[] text;
    public Text[] score;
    public Sprite gray;
    public Sprite blue;
    public Image[] button;
    public Text infoText;
    private int page = 1;
    public int i;
    private string data;
    private int cursor;
    /// <summary>
    /// Fixed capacity of 100 entries; slots that are never filled keep a null name and score, and
    /// string concatenation prints the null name as empty.
    /// </summary>
    private info[] ScoreInfo = new info[100];
    public struct info
    {
        public string name;
        public string score;
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SendGet("http://game-server.example/score"));
        if (PlayerPrefs.GetInt("haveName") == 1 && PlayerPrefs.GetInt("scoreOnline") != 1)
        {
            infoText.text = "（分数暂未同步至服务器）";
            StartCoroutine(SendPost(PlayerPrefs.GetString("name"), PlayerPrefs.GetInt("score")));
        }
    }
    IEnumerator SendGet(string _url)
    {
        WWW getData = new WWW(_url);
        yield return getData;
        // On failure the rows are blanked and i is set to 1, so the last page works out as 1/10+1
        // = 1 and the next button stays inactive; the message goes in the fifth row.
        if (getData.error != null)
        {
            clear();
            i = 1;
            page = 1;
            text[4].text = "获取数据失败";
        }
        else
        {
            data = getData.text;
            cursor = 0;
            i = 0;
            // Each entry is a name, '#', a score, then '@'. For "Ann#120@Bob#90" this yields (Ann,
            // 120) and (Bob, 90) with i ending at 1. The character is appended before the
            // delimiter test, so every field takes at least one character and an empty field
            // absorbs the delimiter after it.
            while (i < ScoreInfo.Length)
            {
                if (cursor >= data.Length) break;
                while (cursor < data.Length)
                {
                    ScoreInfo[i].name += data[cursor];
                    cursor++;
                    if (cursor < data.Length && data[cursor] == '#')
                    {
                        cursor++;
                        break;
                    }
                }
                while (cursor < data.Length)
                {
                    ScoreInfo[i].score += data[cursor];
                    cursor++;
                    if (cursor < data.Length && data[cursor] == '@')
                    {
                        cursor++;
                        break;
                    }
                }
                // Stops at the end of the data or when the next index would pass the array, so i
                // is always a valid index of the last entry written.
                if (cursor >= data.Length || i + 1 >= ScoreInfo.Length) break;
                i++;
            }
            // The rank check runs only when a name exists and an earlier POST was answered with
            // "Y".
            if (PlayerPrefs.GetInt("haveName") == 1 && PlayerPrefs.GetInt("scoreOnline") == 1)
            {
                int lastScore;
                int thirdScore;
                // Compares the local score with the last parsed entry: if that entry holds 90 and
                // the local score is 95, the on-board text shows. A score that fails to parse,
                // such as null when nothing was parsed, falls to the other text.
                if (int.TryParse(ScoreInfo[i].score, out lastScore) && PlayerPrefs.GetInt("score") >= lastScore)
                {
                    infoText.text = "（已上榜）";
                }
                else
                {
                    infoText.text = "（未上榜）";
                }
                // Index 2 is the third-ranked entry; reaching its score sets "red" to 1 once.
                if (int.TryParse(ScoreInfo[2].score, out thirdScore) && PlayerPrefs.GetInt("score") >= thirdScore && PlayerPrefs.GetInt("red") == 0)
                {
                    PlayerPrefs.SetInt("red", 1);
                }
            }
            showScore();
        }
    }
    IEnumerator SendPost(string name, int score)
    {
        WWWForm data = new WWWForm();
        // Worked example: score 100 gives (300 + 62) % 100 - 1 = 61, sent as the "IC" field.
        int IC = (3 * score + 62) % 100 - 1;
        data.AddField("name", name);
        data.AddField("score", score.ToString());
        data.AddField("IC", IC.ToString());
        WWW postData = new WWW("http://game-server.example/score", data);
        yield return postData;
        // A network error marks the score unsynced; on success only a reply of exactly "Y" marks
        // it synced, and any other reply leaves the key unchanged.
        if (postData.error != null)
        {
            PlayerPrefs.SetInt("scoreOnline", 0);
        }
        else
        {
            if (postData.text == "Y")
            {
                PlayerPrefs.SetInt("scoreOnline", 1);
            }
        }
    }
    //更新显示分数
    public void showScore()
    {
        // Page p shows entries (p-1)*10 to (p-1)*10+9 with 1-based ranks, so page 2 row 0 is entry
        // 10 labelled "11. ". Since i is at most 99, page never exceeds 10 and the index stays
        // below 100.
        for (int a = 0; a < 10; a++)
        {
            if (PlayerPrefs.GetString("name") != ScoreInfo[(page - 1) * 10 + a].name)
            {
                text[a].text = ((page - 1) * 10 + a + 1).ToString() + ". " + ScoreInfo[(page - 1) * 10 + a].name;
                if ((page - 1) * 10 + a + 1 <= 3) text[a].text = ((page - 1) * 10 + a + 1).ToString() + ". <color=red>" + ScoreInfo[(page - 1) * 10 + a].name + "</color>";
            }
            else
            {
                // For the player's own name the red label is written and then replaced by the blue
                // one, so that row shows in blue at every rank.
                if ((page - 1) * 10 + a + 1 <= 3) text[a].text = ((page - 1) * 10 + a + 1).ToString() + ". <color=red>" + ScoreInfo[(page - 1) * 10 + a].name + "</color>";
                text[a].text = ((page - 1) * 10 + a + 1).ToString() + ". <color=blue>" + ScoreInfo[(page - 1) * 10 + a].name + "</color>";
            }
            score[a].text = ScoreInfo[(page - 1) * 10 + a].score;
        }
        if (page == 1)
        {
            button[0].sprite = gray;
        }
        else
        {
            button[0].sprite = blue;
        }
        // The last page is i/10+1: with i = 25 (26 entries) it is page 3.
        if (page == (i / 10) + 1)
        {
            button[1].sprite = gray;
        }
        else
        {
            button[1].sprite = blue;
        }
    }
    public void nextButton()
    {
        if (page < (i / 10) + 1)
        {
            clear();
            page++;
            showScore();
        }
    }
    public void lastButton()
    {
        if (page > 1)
        {
            clear();
            page--;
            showScore();
        }
    }
    private void clear()
    {
        for (int a = 0; a < 10; a++)
        {
            text[a].text = string.Empty;
            score[a].text = string.Empty;
        }
    }
}
