/*
 * Controls a fighter steered by outside calls: MoveR, MoveL and Move0 set direction flags that
 * Update turns into velocity, and Jumpp, Attackk and Skill1..Skill3 start actions. Update advances
 * the timers and sets ground. It writes horizontal speed only while activee is true and no hurt,
 * die or dinh state blocks it. Skill3 starts a 10-second mode that slows the fighter, removes jump
 * height, switches Skill2 to spawning skil22, and keeps most hits from setting hurt. Hits set hurt
 * flags and knockback through the physics callbacks, and Update drains Mau and calls HealthPla
 * until the flags expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Madar : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject Giap;
    private bool R, L;
    /// <summary>
    /// Cleared by Skill2 during its 0.1 s windup and set again by Skill2Effect and by the end of
    /// sk1; while it is false, Update writes no horizontal speed and Jumpp does nothing.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public GameObject susa;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform cek2;
    public GameObject skil2, skil1,skil22;
    /// <summary>
    /// sk1 lasts just over 2 s and sk3 just over 10 s; Animm sends them as skil1 and skil3.
    /// </summary>
    public bool sk1, sk3;
    public float demSkil1, demSkil3;
    public float t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// True while touching a wall-tagged body in the air; while it is set, Update stops writing
    /// horizontal speed.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update

   

    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;
    }

    // Update is called once per frame
    void Update()
    {

        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;
        Animm();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        if (activee==true && hurt == false && die==false&&  dinh==false)
        {
            // R and L are independent, so if both are set the L branch runs second and leftward
            // speed wins; only Move0 clears them.
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        // att is cleared once attTimer exceeds MaxAttTimer, and the timer then restarts from 0.
        if (att)
        {
            attTimer = attTimer + Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }
        }
        // skil1 is shown only while sk1 and sk3 overlap, and it is hidden on every frame that sk1
        // is off; when sk1 ends, activee is also set back to true.
        if (sk1 == true)
        {
            if (sk3 == true)
            {
                skil1.SetActive(true);
            }
            demSkil1 = demSkil1 + Time.deltaTime;
            if (demSkil1 > 2f)
            {
                demSkil1 = 0;
                sk1 = false;
                activee = true;
            }
        }
        else
        {
            skil1.SetActive(false);
            demSkil1 = 0;
        }

        // speed and jumpHigh are rewritten every frame, so Inspector values do not last: they are
        // 3 and 0 during sk3 and 10 and 12 otherwise. With jumpHigh at 0, jumps and knockdown
        // launches give no upward speed.
        if (sk3 == true)
        {
            speed = 3;
            jumpHigh = 0;
            demSkil3 = demSkil3 + Time.deltaTime;
            if (demSkil3 > 10f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            speed = 10;
            demSkil3 = 0;
        }


        // Works the same way as in KakuzuPlaa: each channel drains Mau at 1 or 2 per second and
        // calls HealthPla, and on expiry it leaves hurt and die set only if the other channel is
        // still running.
        if (hurt1 == true)
        {
            Mau = Mau - Time.deltaTime;
            HealthPla.TruMau();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            Mau = Mau - 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
            if (ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }

    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Sets facing through the sign of the x scale, which Attackk and Skill2 read; R stays set
    /// until Move0.
    /// </summary>
    public void MoveR()
    {
        transform.localScale = new Vector3(2.2f, 2.4f, 1f);
        R = true;

    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.2f, 2.4f, 1f);
        L = true;
    }
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
  
    /// <summary>
    /// The first jump needs ground; a second is allowed once in the air until Update sees ground
    /// and clears doubleJump. Both jumps require activee.
    /// </summary>
    public void Jumpp()
    {

        if (ground && activee==true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }


        if (ground ==false&& doubleJump == false && activee == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at a quarter of speed in the facing direction; if Giap is active, its Animator also
    /// plays "attack".
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("attack");
        }
    }

    /// <summary>
    /// Only sets sk1 and t1; the visible effect is skil1, which Update toggles while sk3 is also
    /// set.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// The two branches exclude each other through sk3. Outside sk3, this needs ground and no hurt,
    /// blocks movement, and fires skil2 from cek2 after 0.1 s. In sk3 it needs neither, plays "run"
    /// on susa, and spawns skil22 5 units ahead at y 10.32 with the prefab's own z; for example, at
    /// x = 4 facing left it spawns at x = -1.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3==false)
        {
            t2 = 0;
            activee = false;
            myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }
        if (sk3 == true)
        {
            t2 = 0;
            susa.GetComponent<Animator>().Play("run");
            if (transform.localScale.x > 0)
            {               
                Instantiate(skil22, new Vector3(transform.position.x+5, 10.32f, skil22.transform.position.z), Quaternion.identity);
            }
            else
            {
                Instantiate(skil22, new Vector3(transform.position.x - 5, 10.32f, skil22.transform.position.z), Quaternion.identity);
            }
        }
    }

    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        activee = true;
    }

    /// <summary>
    /// Needs only ground, and starts the 10-second sk3 mode that Update times.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// During sk3, danh1 and cau1 still push the body but set no hurt or die. The pushes use fixed
    /// speeds of 10 and 5 rather than speed, and with sk3's jumpHigh of 0 the launch stays
    /// horizontal.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            if (sk3==false)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }           
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (sk3 == false)
                {
                    die = true;
                }
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                    mybody.velocity = new Vector2(-10, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                    mybody.velocity = new Vector2(-5, 0);
            }
        }
        if (col.tag == "cau1")
        {
            if (sk3 == false)
            {
                hurt = true;
                hurt2 = true;
            }        
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (sk3 == false)
                {
                    die = true;
                }
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                    mybody.velocity = new Vector2(-10, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                    mybody.velocity = new Vector2(-5, 0);
            }
        }
        if (col.tag == "box1" && sk3==false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 ignores sk3 and always sets hurt, hurt1 and die.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
                mybody.velocity = new Vector2(-10, jumpHigh);
        }
    }
    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box1" && sk3==false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

    }
    /// <summary>
    /// Only the first moment of a cau1 contact rolls here; unlike the trigger path, sk3 skips the
    /// knockback as well.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                    mybody.velocity = new Vector2(-10, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                    mybody.velocity = new Vector2(-5, 0);
            }
        }
       
    }
    /// <summary>
    /// Touching a wall while airborne sets dinh; landing against the wall or leaving it clears
    /// dinh.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag=="wall" && ground == false)
        {
            dinh = true;
        }
        else if (col.gameObject.tag=="wall")
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
