/*
 * Runs a computer-controlled 2D fighter that tracks the object tagged "ene", looked up once in
 * Start. After a 3-second start delay, Update calls Movve, which rolls a random number each frame
 * to walk, stop, jump or start one of three skills once the cooldowns t1..t3 reach max1..max3. Two
 * linecasts decide whether something on the mas layers is in attack range. Attackk and AttackThoi
 * then toggle the attack animation on the separate Kage object, and AttackThoi also pulls Kage
 * back to vitri. Trigger and collision callbacks set hurt states that Update drains over time, and
 * no skill grants immunity to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SasorPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    bool R;
    bool L;

    /// <summary>
    /// Separate object whose Animator receives the att and sk parameters and which AttackThoi
    /// returns to vitri.
    /// </summary>
    public GameObject Kage;
    public float speed;
    public float jumpHigh;

    public bool ground;
    public bool doubleJump;

    public Transform cek;
    public LayerMask las;

    public bool att;
    public Transform vitri;
    public Transform danhh;

    public Transform cek1;

    public GameObject skil2;

    public GameObject sk31;
    public GameObject sk32;
    public GameObject sk33;

    public Transform ce31;
    public Transform ce32;
    public Transform ce33;

    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    /// <summary>
    /// Start-up delay counter: it stops growing once it reaches 3, and Update calls Movve only when
    /// it is above 3.
    /// </summary>
    public float demm;

    public Transform stat;
    public Transform endd;
    public Transform attt;

    /// <summary>
    /// Latest linecast results. They are refreshed only while not hurt, so they keep their last
    /// values during a hit.
    /// </summary>
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    public GameObject plaa;

    /// <summary>
    /// Seconds since each skill last started; Movve starts skill n only when tn has reached maxn.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// Light and heavy hurt states timed by ht1 and ht2 against hu1 and hu2; hurt is their combined
    /// stun flag.
    /// </summary>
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
    void Start()
    {
        Mau = mauMax;
        demm = 0;

        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }


    void Update()
    {
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Random movement needs no active skill 1 or 3, no hurt, the start delay passed and
        // HealthPla.Mau above zero.
        if (!sk1 && !sk3 && !hurt && demm > 3 && !chet)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A new turn coroutine starts every frame, and each applies its facing 0.5 seconds later.
        // The sprite therefore turns toward plaa about half a second after plaa changes sides, and
        // walk, attack push and skill placement follow that delayed scale.
        if (transform.position.x > plaa.transform.position.x )
        {
            StartCoroutine(TurnLeft());
        }
        else
            StartCoroutine(TurnRight());

        if (ground)
        {
            doubleJump = false;
        }


        // stat to endd is the sight ray and stat to attt the attack ray; the Debug lines appear
        // only in the Scene view.
        if(!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs on every frame the attack ray hits, and AttackThoi runs on every other
        // frame, resetting Kage.
        if(sightAtt && !hurt && !die && !chet)
        {
            Attackk();
        }
        else
            AttackThoi();



        // Skill 1 lasts just over 2 seconds and then clears Kage's sk parameter.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2f)
            {
                demSkil1 = 0;
                Kage.GetComponent<Animator>().SetBool("sk",false);
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }


        // Skill 3 blocks Movve for about 3 seconds, longer than the Skill3Effect volleys take.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
                demSkil3 = 0;
                sk3 = false;


            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Light hit drains Mau at 1 per second for hu1 seconds. When it ends, hurt and die stay
        // set only if the heavy state is still running.
        if (hurt1)
        {
            Mau -= 1f * Time.deltaTime;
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

        // Heavy hit drains at 2 per second for hu2 seconds, with the same hand-over to the light
        // state.
        if (hurt2)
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

    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }

    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }

    /// <summary>
    /// Runs every frame; speed gets the absolute x velocity, so moving in either direction drives
    /// the same parameter.
    /// </summary>
    void Animm()
    {
       myanim.SetBool("ground", ground);
       myanim.SetBool("att", att);

        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);

        myanim.SetBool("chet", chet);

       myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

    /// <summary>
    /// Random.Range(1, 150) yields 1 to 149, rolled each frame. 1 to 10 walks at speed in the
    /// facing direction; 11 to 14 stops when grounded; 80 jumps; 20, 30 and 40 start skills 1, 2
    /// and 3 when their cooldowns allow. At 60 frames per second, walking is chosen about 4 times a
    /// second (60 × 10 / 149), and this rate scales with frame rate.
    /// </summary>
    void Movve()
    {
        int roll = UnityEngine.Random.Range(1, 150);

        if (!hurt && !att)
        {
            if (roll >= 1 && roll <= 10)
            {
                if(transform.localScale.x > 0)
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                else
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }

            if (roll == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll == 30 && t2 >= max2)
            {

                Skill2();
            }

            if (roll == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// The second branch has no ground test, so a grounded call also sets doubleJump; Update clears
    /// it again while grounded. In the air, only the first airborne call adds height.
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
    /// Called every frame the attack ray hits; it holds att and keeps the body creeping forward at
    /// a quarter of speed in the facing direction.
    /// </summary>
    public void Attackk()
    {
        att = true;
        Kage.GetComponent<Animator>().SetBool("att", true);
        if (transform.localScale.x > 0)
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
    }

    /// <summary>
    /// MoveTowards with a 1000-unit step reaches vitri in one call whenever Kage is within 1000
    /// units, so Kage effectively jumps back to vitri each non-attacking frame.
    /// </summary>
    public  void AttackThoi()
    {
        att = false;
        Kage.GetComponent<Animator>().SetBool("att", false);
        Kage.transform.position = Vector3.MoveTowards(Kage.transform.position, vitri.transform.position, 1000f);
    }

    /// <summary>
    /// Freezes Movve through sk1 for about 2 seconds while Kage plays its sk animation.
    /// </summary>
    public void Skill1()
    {
        if(ground && !hurt)
        {
            t1 = 0;
            Kage.GetComponent<Animator>().SetBool("sk", true);
            sk1 = true;

        }
    }

    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            StartCoroutine(Skill2Effect());
            
        }
    }

    /// <summary>
    /// hurt is read once before the 0.2-second wait, so a hit during the wait does not stop skil2
    /// from spawning at cek1.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        if (!hurt)
        {
            yield return new WaitForSeconds(0.2f);
            Instantiate(skil2, cek1.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Unlike the other skills, this one also refuses to start while die is set.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt && !die)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());

        }
    }

    /// <summary>
    /// Fires ten volleys of sk31, sk32 and sk33 at ce31, ce32 and ce33: the first at 0.1 seconds
    /// and then every 0.2, the last at 1.9. Spawn points are read at each volley, so they move with
    /// the body. hurt is checked only once, at the start.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        if (!hurt)
        {
            yield return new WaitForSeconds(0.1f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
        }


    }

    /// <summary>
    /// No skill gives immunity here. Random.Range(1, 9) yields 1 to 8: one hit in eight sets die
    /// and launches the body away at speed and up at jumpHigh. Otherwise it slides away at speed /
    /// 2, for example 4 when speed is 8. Away means positive x when this body is right of the
    /// source.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh1")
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // cau1 uses the same launch odds as danh1 but sets the heavy state, with no sound.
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // Heavy damage plus stun with no push; OnTriggerStay2D repeats it for as long as the
        // overlap lasts.
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
        }

        // bay1 always stuns and launches at a fixed 10 units sideways, not scaled by speed.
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
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
    }

    /// <summary>
    /// Solid-collider version of the cau1 hit, with the same odds and pushes.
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }

    /// <summary>
    /// Every physics step of continued cau1 contact re-arms hurt2 and rolls the one-in-eight launch
    /// again, so a long contact makes a launch likely.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
}
