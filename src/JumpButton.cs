/*
 * Forwards a UI button press to jump() on the Control component found on the "Plane(Clone)" object
 * at Start.
 */
using UnityEngine;

public class JumpButton : MonoBehaviour {

    Control control;
    // Use this for initialization
    void Start () {
        control = GameObject.Find("Plane(Clone)").GetComponent<Control>();
    }
    public void jump()
    {
        control.jump();
    }
}
