/*
 * Charge bar for a special attack whose width in pixels follows currentValue, clamped at 288,
 * where it turns red. clearValue acts only when the bar is full: it spawns the killer for the
 * saved plane choice and resets the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalKill : MonoBehaviour
{
    public int currentValue;
    public GameObject[] killer;
    public Image image;
    RectTransform rectTrans;
    Vector2 scale;
    private int PlaneNum;
    void Start()
    {
        rectTrans = GetComponent<RectTransform>();
        scale.y = 32;
        // Index into killer; PlayerPrefs gives 0 when nothing is saved.
        PlaneNum = PlayerPrefs.GetInt("plane");
    }

    void Update()
    {
        if (currentValue >= 288)
        {
            image.color = new Color(1, 0, 0, 1);
            currentValue = 288;
        }
        scale.x = currentValue;
        rectTrans.sizeDelta = scale;
    }


    public void clearValue()//清除炸弹条
    {
        if (currentValue >= 288)
        {
            currentValue = 0;
            Instantiate(killer[PlaneNum],new Vector3(-2.9f,0.18f,-2), new Quaternion(0, 0, 0, 0));
            image.color = new Color(1, 1, 1, 1);
        }
    }
}
