/*
 * Virtual joystick: Drag moves the knob to a touch on the left half of the screen and stores the
 * unit direction of its offset in x and y, while FixedUpdate recentres the knob and zeroes x and y
 * whenever mouse button 0 is not held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Pad : MonoBehaviour
{
    Vector2 zero = new Vector2(0, 0);
    public float x = 0, y = 0;
    RectTransform trans;
    Vector2 temp;
    float length;
    // Use this for initialization
    void Start()
    {
        trans = this.GetComponent<RectTransform>();
    }
    void FixedUpdate()
    {
        if (!Input.GetMouseButton(0))
        {
            trans.anchoredPosition = zero;
            x = 0; y = 0;
        }
    }
    public void Drag()
    {
        for (int i = 0; i < Input.touchCount; ++i)//有可能同时按下多个按钮. Counrts how many touches on Screen
        {
            // Only touches at or left of mid-screen count; when several qualify, the last one in
            // the loop decides the result.
            if (Input.GetTouch(i).position.x <= Screen.width/2)
            {
                trans.position = Input.GetTouch(i).position;
                // The offset is normalised, so (30, 40) has length 50 and gives x = 0.6, y = 0.8;
                // a zero offset gives 0 instead of dividing by zero.
                temp = trans.anchoredPosition - zero;
                length = Mathf.Sqrt(temp.x * temp.x + temp.y * temp.y);
                x = length > 0 ? temp.x / length : 0;
                y = length > 0 ? temp.y / length : 0;
            }
        }
    }
}
