/*
 * Shows the plane's remaining ammo as text each physics step; the spawned Plane(Clone) must
 * already exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountBulletNum : MonoBehaviour
{
    Control control;
    Text text;
    void Start () {
        control = GameObject.Find("Plane(Clone)").GetComponent<Control>();
        text = GetComponent<Text>();
	}
	
	void FixedUpdate () {
        text.text = control.BulletNum_left.ToString();
	}
}
