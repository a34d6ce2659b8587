/*
 * Drives a player-controlled 2D fighter. Public input methods such as MoveR, MoveL, Jumpp, Attackk
 * and the Skill calls set flags or velocities. Update applies movement, advances the attack, skill
 * and hurt timers, and passes every flag to the Animator through Animm. Trigger and collision
 * callbacks set hurt, hurt1, hurt2 and die and push the body away from the hit source, and Update
 * then drains Mau until those states expire. While sk3 is active the character is slowed, cannot
 * jump, shrugs off most hit types and plays its skills through the Giap object's Animator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Narutoo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Held-direction flags, both cleared by Move0; if both are set, the L branch in Update runs
    /// second and wins.
    /// </summary>
    bool R;
    bool L;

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

    public Transform cek1;
    public Transform cekBo;

    public GameObject skil1;
    public GameObject bom;

    /// <summary>
    /// Each skill flag has its own elapsed counter that Update advances only while the flag is set
    /// and zeroes otherwise.
    /// </summary>
    public bool sk1;
    public float demSkil1;
    public bool sk2;
    public float demSkil2;
    public bool sk3;
    public float demSkil3;


    /// <summary>
    /// Seconds since each skill last started: Update adds deltaTime every frame and the Skill
    /// methods reset them.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the combined stun flag; hurt1 and hurt2 are the light and heavy damage states,
    /// lasting hu1 and hu2 seconds as counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die;

    /// <summary>
    /// Set once the shared HealthPla.Mau reaches zero; nothing in this class clears it.
    /// </summary>
    public bool chet;

    public float Mau;
    public float mauMax;

    public GameObject Giap;
    public bool dinh;
   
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


    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();


        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }


        // A 0.1-unit circle at cek against the las layers decides grounding for jumps, the
        // Animator and the doubleJump reset.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
       
        // Input only replaces x velocity, and not while hurt or die is set, so knockback from a
        // hit is not overwritten by a held direction.
        if(!hurt && activee && !die && !dinh)
        {
            if(R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }

            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }

        if(ground)
        {
            doubleJump = false;
        }

        if(att)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 2f)
            {
                activee = true;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }


        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // sk3 rewrites speed and jumpHigh every frame (3 and 0 while active, 10 and 12 otherwise),
        // so inspector values for these two fields do not survive the first Update. It ends after
        // 10 seconds only once sk1 and sk2 are both clear, so a skill still running extends it.
        if (sk3)
        {
            speed = 3;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f && !sk1 && !sk2)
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

        // Light hit: Mau falls by 1 per second, so a hu1 of 2 costs about 2 points. On expiry,
        // hurt and die stay true only while the heavy state is still running.
        if(hurt1)
        {
            Mau -= 1f * Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Heavy hit: twice the drain rate for hu2 seconds; the stun flag die clears with the last
        // hurt state.
        if(hurt2)
        {
            Mau -= 2 * Time.deltaTime;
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


    /// <summary>
    /// Runs every frame; speed gets the absolute x velocity, so moving left and moving right drive
    /// the same parameter.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);

        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);

        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);

        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

    /// <summary>
    /// Scale sign sets facing; Attackk and Skill2Effect read localScale.x to choose direction.
    /// </summary>
    public void MoveR()
    {
        transform.localScale = new Vector3(2.8f, 2.9f, 1f);
        R = true;
    }

    public void MoveL()
    {
        transform.localScale = new Vector3(-2.8f, 2.9f, 1f);
        L = true;
    }

    public void Move0()
    {
        R = false;
        L = false;

        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }

    /// <summary>
    /// On the ground this jumps; in the air it jumps once more and sets doubleJump, which Update
    /// clears on landing. The ground test keeps the two branches exclusive, and neither fires while
    /// activee is false.
    /// </summary>
    public void Jumpp()
    {
        if(ground && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if(!ground && !doubleJump && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }


    /// <summary>
    /// att lasts MaxAttTimer seconds. The body is nudged forward at a quarter of speed in the
    /// facing direction, for example 2.5 when speed is 10.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x > 0)
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("attack");
        }

    }

    /// <summary>
    /// The normal path needs ground, no hurt and no other skill, and Skill1Effect spawns skil1 at
    /// cek1 0.6 seconds later. During sk3 the call instead plays Boom on Giap, and BanBoom spawns
    /// bom at cekBo after 0.2 seconds, with no ground or hurt check.
    /// </summary>
    public void Skill1()
    {
        if(ground && !hurt && !sk2 && !sk3)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());

        }
        if(sk3)
        {
            t1 = 0;
            Giap.GetComponent<Animator>().Play("Boom");
            StartCoroutine(BanBoom());
        }
    }

    IEnumerator BanBoom()
    {
        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("Boom");
        }
        yield return new WaitForSeconds(0.2f);
        Instantiate(bom, cekBo.transform.position, Quaternion.identity);
    }

    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.6f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Needs ground and no hurt. Outside sk3, Skill2Effect sets x velocity to full speed in the
    /// facing direction after 0.3 seconds; during sk3 only Rasen plays on Giap. Either way sk2 runs
    /// about 2.5 seconds.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            if (!sk3 )
            {
                sk2 = true;
                StartCoroutine(Skill2Effect());
            }
            if(sk3)
            {
                sk2 = true;
                Giap.GetComponent<Animator>().Play("Rasen");
            }
        }

        
    }

    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
    }

    public void Skill3()
    {
        if(ground && !sk2 && !sk1)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// danh1 is a light hit and cau1 a heavy one; during sk3 neither damages, but both still push.
    /// Random.Range(1, 9) yields 1 to 8, so one hit in eight throws the body 10 units away and up
    /// at jumpHigh, setting die unless sk3 is active; otherwise the body slides 5 units away. Away
    /// means positive x when this body is right of the source.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }

            int roll = UnityEngine.Random.Range(1, 9);

            if(roll == 1)
            {
                if (!sk3)
                    die = true;

                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                    mybody.velocity = new Vector2(-10f, jumpHigh);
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

        if(col.tag =="cau1")
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
            }

            int roll = UnityEngine.Random.Range(1, 9);

            if (roll == 1)
            {
                if (!sk3)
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


        // Heavy damage and stun with no push; OnTriggerStay2D reapplies it for as long as the
        // overlap lasts.
        if(col.tag == "box1")
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }

        // No sk3 check here, so bay1 hurts and knocks the body up even during skill 3.
        if(col.tag == "bay1")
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
        if (col.tag == "box1")
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }
    }

    /// <summary>
    /// Solid-collider version of the cau1 hit, but during sk3 it is skipped entirely, push
    /// included.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" && !sk3)
        {
            hurt = true;
            hurt2 = true;

            int roll = UnityEngine.Random.Range(1, 9);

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
    /// Touching a wall while grounded clears dinh; OnCollisionExit2D clears it when contact ends.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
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
            dinh = false;
        }
    }
}
