/*
 * Drives a 2D enemy that walks, jumps, attacks and uses three skills at random. Update advances
 * the cooldown clocks and pushes flags to the Animator, and it lets Movve roll an action only when
 * no skill, hurt window, start delay or chet blocks it. Facing toward the object tagged "pla" is
 * applied by half-second-delayed coroutines and read back from the sign of localScale.x. Skills 1
 * and 2 spawn prefabs at cek1 and cek2 and both raise sk1; skill 3 raises sk3, which zeroes speed
 * and jumpHigh for five seconds. Contact callbacks start hurt windows that Update counts down
 * while draining Mau and calling HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rdHokagEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject skil1;
    public Transform cek1;
    public Transform cek2;
    public GameObject skil2;
    /// <summary>
    /// Raised by both Skill1 and Skill2; Update clears it after just over one second, and Movve
    /// waits meanwhile.
    /// </summary>
    public bool sk1;
    /// <summary>
    /// While set, Update forces speed and jumpHigh to 0 for just over five seconds. The contact
    /// handlers do not check it, so hits still land.
    /// </summary>
    public bool sk3;
    public float demSkil1;
    public float demSkil3;

    

    /// <summary>
    /// Start delay: Movve waits until this passes 3 seconds, and it stops counting after that.
    /// </summary>
    public float demm;
    public Transform stat, endd, attt;  //stat là diem không có vat cản,end diem có vat cản
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    public float t1, t2, t3;  //thời gian chạy skill
    /// <summary>
    /// A roll fires a skill only when its clock has reached the matching max. Skill2 resets only
    /// t2, even though it also raises sk1.
    /// </summary>
    public float max1, max2, max3;  

    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    /// <summary>
    /// Not reset by a hit during a running window, so repeated hits do not extend the window.
    /// </summary>
    float ht1;
    float ht2;
    public bool die;
    /// <summary>
    /// Set when HealthEne.Mau is 0 or below and never cleared in this class.
    /// </summary>
    public bool chet;
    public float Mau;
    public float mauMax;
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        
        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Runs first, so the Animator sees the flags left by the previous frame and any callbacks
        // since.
        Animm();


        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }



        if (!sk1)
        {
            if (!sk3)
            {
                if (!hurt)
                {
                    if (demm > 3)
                    {
                        if (!chet)
                        {
                            Movve();
                        }

                    }
                }
                   
            }
        }
        // Computed after Movve, so Movve and the skills it calls use the previous frame's ground.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Each frame starts another coroutine, so facing follows the player half a second late.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }

        if (ground)
        {
            doubleJump = false;
        }

        // Sight is not refreshed while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }




        // This has no sk3 check, so Attackk can run during skill 3, when speed is 0.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        // speed and jumpHigh are rewritten every frame, replacing Inspector values; Attackk and
        // every knockback read them.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 5)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            speed = 10;
            jumpHigh = 12;
            demSkil3 = 0f;
        }

        // Each frame, Mau falls by deltaTime and TruMau is called once; a running skill 3 is left
        // alone.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt and die outlast this window only if the hurt2 window is still running;
                // whichever window ends last clears hurt.
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        if (hurt2)
        {
            // Drains at twice the hurt1 rate.
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0f;
                hurt = hurt1;
                hurt2 = false;
            }
        }

    }

    /// <summary>
    /// Magnitude 2.8 keeps the sprite size while the sign sets facing.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.8f, 2.8f, 1f);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.8f, 2.8f, 1f);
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
    /// Rolls 1 to 149: 1 to 10 walk, 11 to 14 stop when grounded, 20, 30 and 40 try skills, and 80
    /// jumps. Other rolls keep the current velocity.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 150);
        
        if (!hurt)
        {
            if (!att)
            {


                if (roll >= 1 && roll <= 10)
                {
                    if (transform.localScale.x > 0)
                    {
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                    }
                }

                if (roll > 10)
                {
                    if (roll < 15)
                    {
                        if (ground)
                        {
                            mybody.velocity = new Vector2(0, mybody.velocity.y);
                        }

                    }
                }


                if (roll == 80)
                {
                    Jumpp();
                }

                if (roll == 20)
                {
                    if (t1 >= max1)
                    {
                        // The x velocity is zeroed even when Skill1 refuses; t1 then stays
                        // unreset, so the skill can be retried.
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill1();
                    }
                }

                if (roll == 30)
                {
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
                }

                if (roll == 40)
                {
                    if (t3 >= max3)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill3();
                    }
                }

            }

        }
    }

    /// <summary>
    /// Gives one jump from ground or one from the air, then waits until ground clears doubleJump.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;


        }
    }

    /// <summary>
    /// Outside skill 3, speed is 10, so the creep is 2.5 units per second; during skill 3, this
    /// holds the enemy still.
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





    }


    /// <summary>
    /// Requires ground and no hurt, but does not check skill 3.
    /// </summary>
    public void Skill1()
    {

        if (ground)
        {
            if (!hurt)
            {

                t1 = 0f;
                sk1 = true;
                Instantiate(skil1, cek1.transform.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Also sets sk1, so Movve pauses for the same one-second window and the Animator's skil1
    /// parameter turns on.
    /// </summary>
    public void Skill2()
    {

        if (ground)
        {
            if (!hurt)
            {

                t2 = 0f;
                sk1 = true;
                Instantiate(skil2, cek2.transform.position, Quaternion.identity);
            }
        }

    }

    /// <summary>
    /// Only sets the flag; the effect is Update's five-second zeroing of speed and jumpHigh.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            if (!hurt)
            {

                t3 = 0f;
                sk3 = true;

                
            }
        }
    }


    /// <summary>
    /// Knockback is scaled by speed and jumpHigh. Outside skill 3, a launch is (±10, 12) and a
    /// slide is ±5; during skill 3, both are 0, so every knockback sets velocity to zero. The sign
    /// pushes away from the collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Gives 1 to 8, so one hit in eight sets die and launches the enemy.
            int roll = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }

            }
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }

            }
        }

        // box sets die without a roll and applies no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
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



    }
    /// <summary>
    /// Re-arms hurt2 and die each physics step of overlap, so the hurt window restarts as soon as
    /// it ends.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {


        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

    }
    /// <summary>
    /// Solid contacts with cau get the same hurt2 reaction as the trigger.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau")
        {
            hurt = true;
            hurt2 = true; int roll = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }

            }
        }
    }
}
