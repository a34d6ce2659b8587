/*
 * Drives a computer-controlled 2D fighter that faces and attacks the object tagged "pla". After a
 * three-second start delay, Update rolls a random number each frame to walk, stop, jump or fire
 * one of three cooldown-gated skills. Whenever a linecast from stat to attt hits the mas layers,
 * it creeps forward attacking instead. Trigger and collision hits tagged "danh", "cau", "box" and
 * "bay" set the hurt flags and push the body; while hurt, Update drains Mau and calls the
 * HealthEne statics, and HealthEne.Mau reaching zero sets chet, which stops the random moves and
 * attacks. Animm runs early in Update, so the Animator sees flags one frame after they change
 * later in that frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SakurraEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Opponent, looked up by the "pla" tag in Start; Update reads its x position every frame to
    /// choose a facing, so it must exist when Start runs.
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
    /// Start-up timer: Update counts it up from zero and Movve stays off until it passes 3, so the
    /// fighter idles for its first three seconds.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Seconds since Skill1, Skill2 and Skill3 last fired; Movve only rolls a skill once its timer
    /// has reached max1, max2 or max3, and firing resets it to zero.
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
    /// <summary>
    /// Durations in seconds of the light (hurt1) and heavy (hurt2) drains; the private ht1 and ht2
    /// count elapsed time against them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die picks the knocked-down animation and clears only when all running drains have ended;
    /// chet latches once HealthEne.Mau is zero or below, and nothing here resets it.
    /// </summary>
    public bool die;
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
        plaa = GameObject.FindGameObjectWithTag("pla");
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
        if (HealthEne.Mau <= 0f)
        {
            chet = true;
        }

        // sk1 blocks the random rolls too, so no other roll changes velocity during Skill1's
        // second.
        if ((!sk1 && !hurt) && demm >3f && !chet)
        {
            Movve();
        }

        // A 0.1-radius circle at cek against the las layers; ground gates jumping, the stop roll
        // and all three skills.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new turn coroutine starts every frame and each one applies its scale 0.5 s later, so
        // facing follows the opponent with half a second of lag.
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

        // The sight flags keep their last values while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            // Movve runs earlier in Update and reads the previous frame's att, so clearing it here
            // lets random moves resume one frame after the attack ray loses its target.
            att = false;
        }

        // Skill1's state lasts just over one second: demSkil1 counts while sk1 is set and returns
        // to zero on expiry and on every frame sk1 is off.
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

        // Light drain: Mau falls one unit per second for hu1 seconds, so hu1 = 0.5 costs about
        // 0.5. On expiry, hurt and die stay set only if the heavy drain is still running.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Heavy damage over time drains twice as fast as hurt1; with hu2 = 1 that is about 2
        // health. Both drains can run at once, and hurt holds until both have ended.
        if (hurt2)
        {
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
    /// Faces left by mirroring the scale on x; 3.2 is the sprite's display scale, so the magnitude
    /// must stay matched with TurnRight.
    /// </summary>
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
        // Parameter names must match the Animator controller; speed uses the absolute horizontal
        // velocity, so both directions feed the same value.
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    private void Movve()
    {
        // The integer Range excludes its upper bound, so roll is 1 to 149: 1 to 10 walk forward,
        // 11 to 14 stop when grounded, 80 jumps, and 20, 30 and 40 fire a skill once its cooldown
        // has passed; every other value keeps the current velocity.
        int roll = UnityEngine.Random.Range(1, 150);
        if (!hurt && !att)
        {
            if (roll >= 1 && roll <= 10)
            {
                // Forward comes from the sign of localScale.x, which the turn coroutines set.
                if (transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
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

    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        // From the ground both branches run with the same velocity and doubleJump is marked; in
        // the air only this one runs, once, until Update sees ground and clears the flag.
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0f)
        {
            // The attack keeps a slow push toward the facing side at a quarter of speed, e.g.
            // speed 8 gives 2 units per second, leaving vertical velocity unchanged.
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        if (ground && !hurt)
        {
            // The cooldown restarts only when the skill actually fires; a roll that fails the
            // ground or hurt test leaves t1 untouched, so a later roll of 20 can retry.
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }
    }

    IEnumerator Skill1Effect()
    {
        // After a 0.3 s wind-up, velocity is set once to full speed toward the facing side.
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
        // Spawns skil2 at the ground-check point 0.2 s after Skill2 sets the animator trigger.
        yield return new WaitForSeconds(0.2f);
        Instantiate(skil2, cek.transform.position, Quaternion.identity);
        }
    }

    public void Skill3()
    {
        // Skill3 tests only ground, not hurt; Movve never runs while hurt, so the hurt case
        // matters only for outside callers.
        if (ground)
        {
            t3 = 0;
            Instantiate(skil3, cek1.transform.position, Quaternion.identity);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        
        // A hit tagged "danh" plays the hit sound and starts the light drain.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) gives 1 to 8, so one hit in eight knocks down: die is set and the body
            // is thrown at speed horizontally and jumpHigh upward; otherwise it slides away at
            // half speed with vertical velocity zeroed. The sign follows which side of col this
            // object is on, e.g. standing to its right gives positive x.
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

        // "cau" starts the heavy drain instead of the light one and plays no sound; its knockback
        // matches "danh".
        if (col.tag == "cau")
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

        // "box" always knocks down with the heavy drain but leaves velocity as it is.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay" always knocks down and throws with a fixed horizontal 10 instead of speed.
        if (col.tag == "bay")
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
        // While a "box" overlaps, the flags are re-set every physics step, so the heavy drain
        // restarts as soon as its timer ends and keeps running until the overlap ends.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Solid contact with "cau" gets the same drain and knockback as the trigger case.
        if (col.gameObject.tag == "cau")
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
        // Runs on each physics step of contact and rolls again every time, so a long contact gets
        // many one-in-eight knockdown chances.
        if (col.gameObject.tag == "cau")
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
