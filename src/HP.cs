/*
 * Shows the plane's HP as up to three icons, polling the Control component found on "Plane(Clone)"
 * each physics step and touching the images only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HP : MonoBehaviour {
    Control control;
    public Image[] image;
    int hp;
	// Use this for initialization
	void Start () {
        control = GameObject.Find("Plane(Clone)").GetComponent<Control>();
        hp = control.HP;
    }
	
	void FixedUpdate ()
    {
        if (hp != control.HP )
        {
            hp = control.HP;
            // HP 2 shows icons 0 and 1. A value outside 0 to 3 matches no case, so the icons stay
            // as they were, although hp still records the new value and the switch is not retried.
            switch(control.HP)
            {
                case 3:
                    image[2].enabled = true;
                    image[1].enabled = true;
                    image[0].enabled = true;
                    break;
                case 2:
                    image[2].enabled = false;
                    image[1].enabled = true;
                    image[0].enabled = true;
                    break;
                case 1:
                    image[2].enabled = false;
                    image[1].enabled = false;
                    image[0].enabled = true;
                    break;
                case 0:
                    image[2].enabled = false;
                    image[1].enabled = false;
                    image[0].enabled = false;
                    break;
            }
            
        }
    }
}
