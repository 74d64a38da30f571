/*
 * In Awake, keeps only the plane and button at the index stored under "plane" (0 when unset) and
 * destroys the others; button needs at least as many entries as Plane.
 */
using UnityEngine;

public class PlaneManager : MonoBehaviour {

    public GameObject[] Plane;
    public GameObject[] button;
    // Use this for initialization
    void Awake () {
        int num = PlayerPrefs.GetInt("plane");
        for(int i=0;i<Plane.Length;i++)
        {
            if(i==num)
            {
                Plane[i].SetActive(true);
                button[i].SetActive(true);
            }
            else
            {
                Destroy(Plane[i]);
                Destroy(button[i]);
            }
        }
    }
}
