/*
 * Vehicle that loses one HP per enemy contact, using its beHurt component as a hit cooldown; at
 * zero HP it plays the game-over sound, turns audioSource down to 0.3 and hides its sprite.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public int HP;
    public AudioSource audioSource, gameoverSound;
    private beHurt beHurt;
    private bool isDie = false;
    void Start () {
        beHurt = GetComponent<beHurt>();
    }
    
  
    private void OnTriggerStay2D(Collider2D collision)//停留在触发器内时执行
    {
        // A hit counts only while beHurt is disabled; enabling it at once makes contacts on later
        // physics steps count nothing until it is disabled again.
        if (collision.tag == "enemy" && beHurt.enabled == false)
        {
            HP--;
            beHurt.enabled = true;
            if (HP <= 0 && isDie == false)
            {
                // isDie makes the death effects run once, even if HP keeps falling.
                isDie = true;
                gameoverSound.Play();
                audioSource.volume = 0.3f;
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
}
