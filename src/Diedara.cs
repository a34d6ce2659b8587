/*
 * Drives the player fighter. Its public methods, called from the on-screen buttons, set direction
 * flags, jump, attack or start three skills. Update turns those flags into velocity and ticks the
 * skill cooldowns, the attack timer and the sk3 state. Collision and trigger callbacks for the
 * danh1, cau1, box1 and bay1 tags set hurt and die flags and knockback, and Update drains health
 * while those flags last. Wall contact while airborne sets dinh, which blocks steering; every
 * frame the fields are mirrored into the Animator.
 */
using System;
using UnityEngine;

public class Diedara : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject khoi1;
    public GameObject khoi2;
    bool R;
    bool L;

    /// <summary>
    /// Set true in Start; steering and the grounded and air jump branches all require it.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject attt1;
    public GameObject attt2;
    public GameObject skil1;
    public Transform cek1;
    public GameObject skil2;
    public GameObject skil22;
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    public GameObject skil3;

    /// <summary>
    /// The skill methods here don't check these counters. DiedaControll shows the b1..b3 buttons
    /// only when a counter reaches its max, and each skill resets its counter to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;


    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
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
        // Height is capped at 1.5.
        if (transform.position.y > 1.5f)
        {
            transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
        }

        Animm();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // && binds tighter than ||, so sk3 alone enables steering even while hurt, dying or
        // against a wall.
        if (activee == true && hurt == false && die == false && dinh == false || sk3 == true)
        {



            // If R and L are both set, the L branch runs second and its velocity wins.
            if (R == true)
            {

                mybody.velocity = new Vector2(speed, mybody.velocity.y);


            }

            if (L == true)
            {

                mybody.velocity = new Vector2(-speed, mybody.velocity.y);


            }


        }

        if (ground == true)
        {
            doubleJump = false;
        }

        // The attack pose lasts MaxAttTimer seconds after Attackk; calling Attackk again meanwhile
        // does not restart attTimer.
        if (att == true)
        {

            attTimer = attTimer + Time.deltaTime;

            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }

        }



        // sk3 lasts four seconds with gravity off, then spawns skil3 at the current position;
        // outside sk3, gravity is held at 3.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;

            mybody.gravityScale = 0;

            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;

                Instantiate(skil3, transform.position, Quaternion.identity);
            }

        }
        else
        {
            mybody.gravityScale = 3.0f;
            demSkil3 = 0;
        }

        // For hu1 seconds hurt1 costs 1 Mau per second and calls HealthPla.TruMau each frame; for
        // hu2 seconds hurt2 costs twice that and calls HealthPla.TruNhiuMau. When one ends, hurt
        // and die survive only if the other is still active.
        if (hurt1 == true)
        {
            Mau = Mau - Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;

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
            Mau = Mau - Time.deltaTime * 2;

            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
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
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// MoveR doesn't clear L, so Move0 is the call that stops both directions.
    /// </summary>
    public void MoveR()
    {
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-3.5f, 3.5f, 1);

        L = true;

    }

    /// <summary>
    /// Zeroes horizontal speed at once, keeping vertical speed.
    /// </summary>
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }

    /// <summary>
    /// The first branch is a grounded jump, or any jump during sk3. The second is one air jump per
    /// airtime, re-armed when Update sees ground. Airborne during sk3, both branches fire on the
    /// same call and use up the air jump.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true && activee == true || sk3 == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }


        if (ground == false && doubleJump == false && activee == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// During sk3 it spawns attt1 and attt2 at cek; otherwise it starts the timed attack pose with
    /// a quarter-speed lunge forward.
    /// </summary>
    public void Attackk()
    {
        if (sk3 == true)
    {
        Instantiate(attt1, cek.transform.position, Quaternion.identity);
            Instantiate(attt2, cek.transform.position, Quaternion.identity);
    }else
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
    }



    }



    /// <summary>
    /// The normal cast needs footing and no hurt. During sk3 it spawns at y = -4.26 under the
    /// player's x. Both paths reset t1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false)
        {
            t1 = 0;

            Instantiate(khoi1, transform.position, Quaternion.identity);

            Instantiate(skil1, transform.position, Quaternion.identity);
        }


        if (sk3 == true)
        {
            t1 = 0;

            Instantiate(khoi1, new Vector3(transform.position.x, -4.26f, transform.position.z), Quaternion.identity);

            Instantiate(skil1, new Vector3(transform.position.x, -4.26f, transform.position.z), Quaternion.identity);
        }
    }

    /// <summary>
    /// The normal cast spawns at cek1; during sk3 skil22 spawns at the player's position.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false)
        {
            t2 = 0;
            Instantiate(khoi2, cek1.transform.position, Quaternion.identity);

            Instantiate(skil2, cek1.transform.position, Quaternion.identity);
        }

        if (sk3 == true)
        {
            t2 = 0;

            Instantiate(khoi2, transform.position, Quaternion.identity);

            Instantiate(skil22, transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Only sets the sk3 flag; gravity and the four-second end are handled in Update. Nothing
    /// happens while hurt.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false)
        {

            t3 = 0;
            Instantiate(khoi2, transform.position, Quaternion.identity);

            sk3 = true;
        }
    }


    /// <summary>
    /// danh1 and cau1 give a 1-in-8 launch with jumpHigh and die, and otherwise a speed/2 push away
    /// from the hitter's x. box1 sets die without knockback. bay1 always sets die with a fixed
    /// horizontal launch of 10.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }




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
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

    }

    /// <summary>
    /// box1 keeps re-applying hurt2 and die while the player stays inside it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// cau1 bodies roll only on first contact here; contact that stays is not re-rolled.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        }
    private void OnCollisionStay2D(Collision2D col)
    {
        // Only wall contacts set or clear dinh: set in the air, cleared on the ground.
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            // Leaving a wall clears dinh even in mid-air.
            dinh = false;
        }
    }
}
