/*
 * Health bar that shrinks its width by one equal share each time the car's HP changes; for
 * example, a world width of 3 with 3 HP takes 1 off per hit.
 */
using UnityEngine;

public class Car_HP : MonoBehaviour
{
    public Car car;
    private float HP,per_HP;
    void Start () {
        HP = car.HP;
        per_HP = transform.lossyScale.x / HP;
	}
	
	void FixedUpdate () {
        if (HP!=car.HP&&HP>0)
        {
            HP = car.HP;
            transform.localScale -= new Vector3(per_HP,0,0);
        }
	}
}
