/*
 * Player plane controller. It reads the keyboard and a pad for movement, fires bullet volleys from
 * a shared ammo count, and applies damage and pickups from triggers. It also performs a timed
 * dash-jump. Health and ammo are public fields, and a hidden sprite stands for both the dead state
 * and the mid-jump state.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
    public float speed;
    public GameObject Bullet;
    public GameObject Bullet_up, Bullet_down;
    public int attackLevel = 1;//攻击等级
    public int HP;
    public GameObject shield;
    public int BulletNum_left = 200;//剩余弹丸数量
    /// <summary>
    /// Shots per volley, from 1 to 7, used by fire().
    /// </summary>
    public int BulletNum = 1;//初始弹丸数量
    public Pad pad;
    public AudioSource audioSource, gameoverSound;
    private AudioSource fire1;
    private Rigidbody2D rig;
    private beHurt beHurt;
    private Vector2 v;
    public float jumpTime;
    public GameObject smoke;
    private Vector2 zero = new Vector2(0, 0);
    Quaternion rot = new Quaternion(0,0,0,0);
    SpriteRenderer spriteRender;
    bool isJump;
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        beHurt = GetComponent<beHurt>();
        fire1 = GetComponent<AudioSource>();
        spriteRender = GetComponent<SpriteRenderer>();
    }


    
    void Update()
    {
        // Each press of X spends one ammo for a whole volley, however many bullets that volley
        // holds.
        if (HP > 0 && Input.GetKeyDown(KeyCode.X) && BulletNum_left > 0)//发射子弹
        {
            fire1.Play();
            BulletNum_left-=1;
            fire();
        }
        if (HP > 0 && Input.GetKeyDown(KeyCode.Z))//jump
        {
            jump();
        }
    }
    void FixedUpdate()//移动处理
    {
        // Velocity is zeroed first so a dead plane stops. While alive, the pad sets both axes,
        // then each held arrow key overrides only its own axis at full speed. For example, Right
        // held with the pad pushed left gives +speed on x and keeps the pad's y.
        rig.velocity = zero;
        if (HP > 0)
        {
            v.x = pad.x * speed;
            v.y = pad.y*speed;


            rig.velocity = v;
            //移动控制
            if (Input.GetKey(KeyCode.UpArrow))
            {
                rig.velocity = new Vector2(rig.velocity.x, speed);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                rig.velocity = new Vector2(rig.velocity.x, -speed);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                rig.velocity = new Vector2(-speed, rig.velocity.y);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                rig.velocity = new Vector2(speed, rig.velocity.y);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)//停留在触发器内时执行
    {
        switch (collision.tag)
        {
            case "enemy":
                // Damage counts only while beHurt is disabled, and enabling it blocks further hits
                // until it is disabled again. During a jump no HP is lost and beHurt stays off.
                if (beHurt.enabled == false && HP > 0)
                {
                    if (isJump == false)
                    {
                        beHurt.enabled = true;
                        HP--;
                    }
                    // A fatal hit plays the game-over sound, turns audioSource down and hides the
                    // sprite, which also stops jump() from running.
                    if (HP <= 0)
                    {
                        gameoverSound.Play();
                        audioSource.volume = 0.3f;
                        spriteRender.enabled = false;
                    }
                }
                break;
            case "buff":
                // Pickups are told apart by the instance name Unity gives to spawned clones.
                switch (collision.gameObject.name)
                {
                    case "buff_1(Clone)":
                        shield.SendMessage("getShield");
                        break;
                    case "buff_2(Clone)":
                        // Raises the attack level to at most 5 and adds 10 ammo.
                        attackLevel += 1;
                        BulletNum_left += 10;
                        if(attackLevel>=5)
                        {
                            attackLevel = 5;
                        }
                        break;
                    case "buff_3(Clone)":
                        // Heals one HP, capped at 3.
                        HP += 1;
                        if(HP>3)
                        {
                            HP = 3;
                        }
                        break;
                    case "buff_4(Clone)":
                        // Adds one shot per volley up to 7 plus 20 ammo; once at the cap, only the
                        // ammo still increases.
                        BulletNum += 1;
                        BulletNum_left += 20;
                        if (BulletNum > 7)
                        {
                            BulletNum = 7;
                        }
                        break;


                }
                break;
        }
    }
    /// <summary>
    /// Spawns one volley stacked 0.27 apart: 3 shots sit at y, y-0.27 and y-0.54, and levels 6 and
    /// 7 add Bullet_up and Bullet_down at ±0.58. A BulletNum outside 1 to 7 matches no case and
    /// spawns nothing.
    /// </summary>
    private void fire()
    {
        switch (BulletNum)
        {
            case 1:
                Instantiate(Bullet, this.transform.position, rot);
                break;
            case 2:
                Instantiate(Bullet, this.transform.position, rot);
                Instantiate(Bullet, this.transform.position-new Vector3(0,0.27f,0), rot);
                break;
            case 3:
                Instantiate(Bullet, this.transform.position, rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.54f, 0), rot);
                break;
            case 4:
                Instantiate(Bullet, this.transform.position, rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.54f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.27f, 0), rot);
                break;
            case 5:
                Instantiate(Bullet, this.transform.position, rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.54f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.54f, 0), rot);
                break;
            case 6:
                Instantiate(Bullet, this.transform.position, rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.54f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.54f, 0), rot);
                Instantiate(Bullet_up, this.transform.position + new Vector3(0, 0.58f, 0), rot);
                break;
            case 7:
                Instantiate(Bullet, this.transform.position, rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position - new Vector3(0, 0.54f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.27f, 0), rot);
                Instantiate(Bullet, this.transform.position + new Vector3(0, 0.54f, 0), rot);
                Instantiate(Bullet_up, this.transform.position + new Vector3(0, 0.58f, 0), rot);
                Instantiate(Bullet_down, this.transform.position - new Vector3(0, 0.58f, 0), rot);
                break;
        }
    }

    /// <summary>
    /// Same firing path as the X key, without the key check, for other scripts or UI events to
    /// call.
    /// </summary>
    public void Fire()
    {
        if (HP > 0 && BulletNum_left > 0)//发射子弹
        {
            fire1.Play();
            BulletNum_left -= 1;
            fire();
        }
    }

    public void jump()
    {
        // A hidden sprite means the plane is dead or already mid-jump.
        if (spriteRender.enabled == false)
        {
            return;
        }
        Instantiate(smoke, this.transform.position, rot);
        // Disabling this component stops Update and FixedUpdate, so the dash velocity set below is
        // not zeroed by the movement code.
        this.enabled = false;
        this.gameObject.tag = "Untagged";
        spriteRender.enabled = false;
        isJump = true;
        // FinishJump is called by name after jumpTime seconds, so renaming it ends the jump never.
        Invoke("FinishJump", jumpTime);
        rig.velocity = new Vector2(speed*1.2f,0);
    }

    /// <summary>
    /// Undoes each change jump made, restoring movement, the player tag and visibility, with a
    /// smoke puff where the plane lands.
    /// </summary>
    private void FinishJump()
    {
        Instantiate(smoke, this.transform.position, rot);
        this.enabled = true;
        rig.velocity = zero;
        this.gameObject.tag = "player";
        spriteRender.enabled = true;
        isJump = false;
    }
}
