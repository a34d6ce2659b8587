/*
 * Runs the same random-roll fighter as SakurraEne for the opposing side, targeting the object
 * tagged "ene", taking hits from tags "danh1", "cau1", "box1" and "bay1", and using the HealthPla
 * statics. Each frame Update advances the start-up and cooldown timers and lets Movve pick a
 * random action once three seconds have passed. It also turns toward the opponent after a
 * half-second delay and attacks while the stat-to-attt linecast hits the mas layers. Hits set hurt
 * flags and velocity in the physics callbacks, and Update turns those flags into timed drains of
 * Mau and calls into HealthPla. Once HealthPla.Mau reaches zero, chet stays set and the fighter
 * stops choosing moves or attacking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SakuuraPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found by the "ene" tag in Start; Update compares x with it each frame, so that object must
    /// already be in the scene.
    /// </summary>
    public GameObject plaa;
    private bool R;
    private bool L;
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
    public GameObject skil2;
    public GameObject skil3;
    public bool sk1;
    public float demSkil1;
    public float demSkil2;
    /// <summary>
    /// Counts up to just past 3 and then stops; Movve waits until it exceeds 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    public float t1;
    public float t2;
    public float t3;
    /// <summary>
    /// Cooldowns in seconds for the three skills, compared against t1 to t3, which count up every
    /// frame and reset when a skill fires.
    /// </summary>
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Set how long the light and heavy drains run; a fresh hit during a drain sets the flag again
    /// but leaves ht1 or ht2 as they are, so it does not lengthen that drain.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    /// <summary>
    /// chet follows HealthPla.Mau, not the local Mau field.
    /// </summary>
    public bool chet;
    public float Mau;
    public float mauMax;
    private void Start()
    {
        Mau = mauMax;
        demm = 0f;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    private void Update()
    {
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        if (HealthPla.Mau <= 0f)
        {
            chet = true;
        }

        // Movve stays off while a skill, a hurt, the start-up delay or chet is active.
        if ((!sk1 && !hurt) && demm >3f && !chet)
        {
            Movve();
        }

        // ground is refreshed after Movve, so Movve and the skills it calls test the previous
        // frame's result.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Both turn coroutines keep the 3.2 magnitude and only flip the sign of x; one starts
        // every frame, so several can be pending, and the most recently started applies last.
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

        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attacking needs the red attt ray to hit the mas layers; while it does, att stays true
        // and Movve does nothing on the next frame.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Skill1 ends after one second of sk1, and Movve stays off until then.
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
            demSkil1 = 0;
        }

        // Each frame of the light drain takes deltaTime from Mau and calls HealthPla.TruMau once.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // A drain ending clears die and hurt only when the other drain is idle, so
                // overlapping light and heavy hits keep the knockdown until both finish.
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        if (hurt2)
        {
            // Twice the light rate, e.g. hu2 = 0.5 removes about 1.
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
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

    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }
    
    private void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        // skil1 mirrors sk1 for the whole Skill1 second, while skil2 is a one-shot trigger set in
        // Skill2.
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    private void Movve()
    {
        // roll runs from 1 to 149, since the integer overload excludes 150; each skill value comes
        // up about once in 149 frames, which at 60 frames per second is about every 2.5 s after
        // its cooldown ends.
        int roll = UnityEngine.Random.Range(1, 150);
        if (!hurt && !att)
        {
            if (roll >= 1 && roll <= 10)
            {
                if (transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }

            // The stop roll only brakes on the ground, so a jump keeps its horizontal velocity in
            // the air.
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
                // Skill1 and Skill3 zero horizontal velocity before firing, while Skill2 keeps the
                // current motion.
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

    public void Jumpp()
    {
        // A jump needs ground or an unspent doubleJump; Update clears the flag only on ground
        // frames.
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
    /// Called every frame the attack ray hits, so the quarter-speed push is reapplied continuously
    /// rather than once.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        // Skill1 and Skill2 both refuse while airborne or hurt and then leave their timer
        // unchanged.
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }
    }

    IEnumerator Skill1Effect()
    {
        // The dash direction is read after the 0.3 s wait, so a turn that lands during the wait
        // changes it.
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
    }

    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }
    }

    IEnumerator Skill2Effect()
    {
        if(!hurt)
        {
        yield return new WaitForSeconds(0.2f);
        Instantiate(skil2, cek.transform.position, Quaternion.identity);
        }
    }

    public void Skill3()
    {
        // Spawns skil3 at cek1 at once, with no wind-up coroutine.
        if (ground)
        {
            t3 = 0;
            Instantiate(skil3, cek1.transform.position, Quaternion.identity);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            // "danh1" is the only hit that plays the AudioSource, so this object needs one.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // One roll in eight (values 1 to 8) knocks down and launches with speed and jumpHigh;
            // the rest push away at half speed, e.g. speed 6 gives 3, with vertical velocity
            // zeroed.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2f, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2f, 0f);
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2f, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2f, 0f);
            }
        }

        // "box1" and "bay1" always knock down; "box1" sets no velocity, while "bay1" launches with
        // a fixed 10 horizontally.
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

    private void OnTriggerStay2D(Collider2D col)
    {
        // An overlapping "box1" reasserts the heavy drain on every physics step.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Solid collisions with "cau1" get the same handling as the trigger case.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2f, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2f, 0f);
            }
        }
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        // Each physics step in contact rolls again, so the chance of a knockdown grows the longer
        // the contact lasts.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2f, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2f, 0f);
            }
        }
    }

    
}
