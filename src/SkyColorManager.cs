/*
 * Slowly cycles the camera background colour one channel at a time. T holds a state per channel
 * (r, g, b): 1 means the channel sits at 1, 0 means it sits at colorMin, and 5 marks the one
 * channel currently moving. When two channels are at 1, one of them is chosen to fall. When only
 * one is at 1, one of the two low channels is chosen to rise. The colour moves by speed each
 * frame, unscaled by deltaTime.
 */
using UnityEngine;

public class SkyColorManager : MonoBehaviour {
    public Color color = new Color(1, 1, 0.7f);
    int[] T = new int[3];
    int changeNum;
    public float colorMin;
    bool UPorDOWN;
    public Camera Camera;
    public float speed;
    // Use this for initialization
    void Start () {
        // The starting states match color's red and green at 1 and treat blue as low.
        T[0] = 1; T[1] = 1; T[2] = 0;
        Random.InitState(Random.Range(10, 100));
    }
	
	// Update is called once per frame
	void Update () {
	    // A sum of 2 means exactly two states are 1. The first of them is chosen with chance 0.5,
	    // and otherwise the u countdown picks the second; either way the chosen state becomes 5,
	    // so the sum is 6.
	    if(T[0]+T[1]+T[2] == 2)
        {
            if(Random.value <= 0.5f)
            {  
                for (int i = 0; i < 3; i++)
                {
                    if (T[i] == 1)
                    {
                        changeNum = i;
                        UPorDOWN = false;
                        T[changeNum] = 5;
                        break;
                    }
                }
            }
            else
            {
                int u = 2;
                for (int i = 0; i < 3; i++)
                {
                    if (T[i] == 1)
                    {
                        changeNum = i;
                        UPorDOWN = false;
                        u--;
                        if(u==0)
                        {
                            T[changeNum] = 5;
                            break;
                        }
                    }
                }
            }
        }
        // A sum of 1 means exactly two states are 0; one of them is chosen the same way and set to
        // rise.
        if (T[0] + T[1] + T[2] == 1)
        {
            if (Random.value <= 0.5f)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (T[i] == 0)
                    {
                        changeNum = i;
                        UPorDOWN = true;
                        T[changeNum] = 5;
                        break;
                    }
                }
            }
            else
            {
                int u = 2;
                for (int i = 0; i < 3; i++)
                {
                    if (T[i] == 0)
                    {
                        changeNum = i;
                        UPorDOWN = true;
                        u--;
                        if (u == 0)
                        {
                            T[changeNum] = 5;
                            break;
                        }
                    }
                }
            }
        }
        // A sum of 6 means a channel is moving. Once it passes colorMin or 1 it is clamped and its
        // state becomes 0 or 1. Example: from T = {1,1,0}, a falling g ends as {1,0,0}, sum 1, and
        // next frame r's neighbours g or b start rising.
        if(T[0] + T[1] + T[2] == 6)
        {
            switch(changeNum)
            {
                case 0:
                    if(UPorDOWN)
                    {
                        color.r +=speed;
                    }
                    else
                    {
                        color.r -=speed;
                    }
                    if(color.r < colorMin)
                    {
                        color.r = colorMin;
                        T[changeNum] = 0;
                    }
                    if(color.r > 1)
                    {
                        color.r = 1;
                        T[changeNum] = 1;
                    }
                    break;
                case 1:
                    if (UPorDOWN)
                    {
                        color.g +=speed;
                    }
                    else
                    {
                        color.g -=speed;
                    }
                    if (color.g < colorMin)
                    {
                        color.g = colorMin;
                        T[changeNum] = 0;
                    }
                    if (color.g > 1)
                    {
                        color.g = 1;
                        T[changeNum] = 1;
                    }
                    break;
                case 2:
                    if (UPorDOWN)
                    {
                        color.b +=speed;
                    }
                    else
                    {
                        color.b -=speed;
                    }
                    if (color.b < colorMin)
                    {
                        color.b = colorMin;
                        T[changeNum] = 0;
                    }
                    if (color.b > 1)
                    {
                        color.b = 1;
                        T[changeNum] = 1;
                    }
                    break;
            }
            // The background is updated only while a channel is moving.
            Camera.backgroundColor = color;
        }
    }
}
