/*
 * Runs the second computer-controlled fighter, which targets the object tagged "ene" and reports
 * damage to HealthPla. Its frame loop follows the same order as DanzEne: flags go to the Animator,
 * timers advance, and a random move roll runs when free. Ground, facing and sight are then
 * updated, and skill and hurt windows count down. Its damage tags carry a "1" suffix ("danh1",
 * "cau1", "box1", "bay1"), so each fighter reacts only to its own set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DanzPlaa : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject Khoi;
    public GameObject plaa;
    bool R, L;


    [Header("Move")]
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Feet probe: grounding uses a 0.1-radius circle here on layer las, and both Skill2Effect
    /// spawns take their x from it.
    /// </summary>
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform cek1;

    public GameObject skil2;
    public bool sk1, sk3;
    public float demSkil1, demSkil3;

    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Start-up delay: it stops counting once past 3 seconds, and random movement waits until then.
    /// </summary>
    public float demm;

    /// <summary>
    /// Per-skill cooldown clocks and their limits. Movve offers skill n only when tn &gt;= maxn,
    /// and the skill zeroes tn if it actually starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt1 and hurt2 are the light and heavy damage windows; hurt stays true while either is open
    /// and keeps Movve and attacks off.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die, chet;
    /// <summary>
    /// Mau drains here, but chet follows HealthPla.Mau instead.
    /// </summary>
    public float Mau, mauMax;

    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0; t3 = 0;

        // Found once at Start; its x is compared each frame to pick a facing.
        plaa = GameObject.FindGameObjectWithTag("ene");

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

        // The Animator gets the state from the end of the previous frame, because this call comes
        // first.
        Animm();
        if (HealthPla.Mau <= 0)
        {
            // Nothing here resets chet, so movement and attacks stop for good once HealthPla.Mau
            // hits zero.
            chet = true;
        }
        if (!hurt && !sk1 && !sk3 && demm > 3 && !chet)
        {
            Movve();
        }

        // Refreshed only after Movve, which therefore sees the previous frame's grounding.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A coroutine is started every frame and sets scale half a second later, so the turn lags
        // the crossing by about 0.5 s. At equal x the fighter faces right.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }



        // Landing gives back the air jump.
        if (ground)
            doubleJump = false;

        // Sight checks are frozen while hurt; no attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);


            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }

        // No check on demm here, so attacks can begin before the start-up delay ends.
        if (sightAtt == true && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Skill 1 ends after just over 1 second, and its counter is kept at zero whenever the
        // skill is off.
        if (sk1 == true)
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
        // Skill 3 ends after just over 4 seconds; meanwhile movement, jumping and all hit tags
        // except "bay1" have no effect.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Each frame of the light window also calls HealthPla.TruMau. Repeat light hits do not
        // reset ht1, so the window still ends hu1 seconds after it began.
        if (hurt1 == true)
        {
             Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt and die carry over only while the heavy window is still running. For
                // example, if hurt1 ends while hurt2 is active, the fighter stays hurt until hu2
                // passes.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // The heavy window drains Mau at 2 per second and calls HealthPla.TruNhiuMau every frame.
        if (hurt2 == true)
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
    void Animm()
    {
        myanim.SetBool("ground", ground);

        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        // Absolute x velocity, so moving left and right look the same to the Animator.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Facing is encoded in scale x (±3.2), which walking and attacking use to choose a direction.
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


    void Movve()
    {
        // roll runs 1–149, so per frame: 10 in 149 walk forward, 4 stop if grounded, and single
        // values jump (80) or try skills (20, 30, 40) once cooled down.
        int roll = Random.Range(1, 150);
        // att is still last frame's value, since Update sets it later; an ongoing attack therefore
        // suppresses random moves.
        if (hurt == false && att == false)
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
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            // If Skill1 or Skill2 refuses because the fighter is airborne or hurt, the timer is
            // not reset and the skill stays available.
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
    /// From the ground both checks pass, so the jump also uses up doubleJump. From a ledge fall one
    /// jump remains. Skill 3 blocks both checks.
    /// </summary>
    public void Jumpp()
    {
        if (ground && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Runs every frame sightAtt is set, pushing forward at speed / 4; with speed 12 that is 3
    /// along the facing.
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
    /// The caller zeroes horizontal velocity first; sk1 then keeps Movve idle for about a second.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
            myanim.SetTrigger("skil1");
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
    /// <summary>
    /// Two spawns: Khoi at the feet probe after 0.1 s, then skil2 0.3 s later at the probe's x with
    /// skil2's own y and z.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(Khoi, new Vector3(cek.transform.position.x, cek.transform.position.y, skil2.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        Instantiate(skil2, new Vector3(cek.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Only grounding gates this; the 4-second sk3 timeout is handled in Update.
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
    /// Each block tests one tag, so a single contact matches at most one of them.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1" && sk3 == false)
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;

            // roll is 1 to 8: on 1 the fighter is launched 10 sideways and jumpHigh up with die set,
            // otherwise pushed 5 sideways. It is pushed away from the hitter in both cases.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;

                // Equal x positions fall to the else branch and push toward negative x.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }

            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }

        }
        // Heavy hit with the same 1-in-8 launch as "danh1", but no sound.
        if (col.tag == "cau1" && sk3 == false)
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
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }

            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }
        }
        // Heavy hit that also sets die, with velocity left unchanged.
        if (col.tag == "box1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        // Light hit with a guaranteed launch and die. It is the only tag that also lands during
        // skill 3.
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
    /// Fires every physics step during a "box1" overlap, reopening the heavy window each time it
    /// closes until the overlap ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
    }


    /// <summary>
    /// Solid-body version of the "cau1" hit, with the same heavy window and knockback roll.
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
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }

            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }
        }
    }
}
