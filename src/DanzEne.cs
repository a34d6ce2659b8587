/*
 * Drives a computer-controlled fighter that faces and fights the object tagged "pla". Each frame,
 * Update first pushes last frame's flags to the Animator and advances the intro and cooldown
 * timers. It then rolls a random move when the fighter is free, probes the ground, schedules a
 * facing flip, and casts sight lines that start a slow forward attack. Finally it counts down the
 * skill and hurt windows. Physics callbacks raise hurt flags by tag, and those flags drain health
 * through HealthEne until their timers expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DanzEne : MonoBehaviour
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
    /// Ground probe point: Update tests a 0.1-radius circle here against las, and Skill2Effect uses
    /// its position to place both spawned objects.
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
    /// Intro timer: it counts to just past 3 seconds and then stops, and Movve stays blocked until
    /// it exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// t1–t3 are seconds since each skill last fired. Movve may pick skill n only once tn reaches
    /// maxn, and a successful skill resets tn to zero.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks movement and attacks. hurt1 is the light hit window (hu1 seconds, 1 Mau per
    /// second) and hurt2 the heavy one (hu2 seconds, 2 per second).
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die, chet;
    /// <summary>
    /// Mau is drained locally, but death (chet) is decided by HealthEne.Mau instead.
    /// </summary>
    public float Mau, mauMax;

    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0; t3 = 0;

        // The opponent is looked up once here; Update then reads its position every frame to
        // choose a facing.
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

        // This runs before this frame's logic, so the Animator sees the flags left by the previous
        // frame.
        Animm();
        if (HealthEne.Mau <= 0)
        {
            // chet is never cleared in this class, so once health runs out, movement and attacks
            // stay off.
            chet = true;
        }
        if (!hurt && !sk1 && !sk3 && demm > 3 && !chet)
        {
            Movve();
        }

        // This is computed after Movve, so the move roll and its skill checks use last frame's
        // ground.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A new coroutine starts every frame and each applies its facing 0.5 s later, so the
        // fighter turns about half a second after the opponent crosses over. At equal x it faces
        // right.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else {
            StartCoroutine(TurnRight());
        }



        // Restores the air jump whenever the probe touches ground.
        if (ground)
            doubleJump = false;

        // While hurt, sight and sightAtt keep their last values; no attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);


            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }

        // Attacking needs only sightAtt and not demm, so the fighter can strike during the intro
        // delay.
        if (sightAtt == true && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Skill 1 lasts just over 1 second. While it is inactive its counter is held at zero, so
        // the next use starts fresh.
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
        // Skill 3 lasts just over 4 seconds, during which Movve, Jumpp and every damage tag except
        // "bay" are shut out.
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

        // Light hit window: it calls HealthEne.TruMau every frame. ht1 resets only when the window
        // ends, so a second light hit inside it does not extend it.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // When one window ends, hurt and die survive only if the other window is still
                // open. For example, with both active and hurt1 expiring first, hurt stays true
                // through hurt2 and both clear when hurt2 expires.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // Heavy hit window: it drains twice as fast and calls HealthEne.TruNhiuMau every frame.
        if (hurt2 == true)
        {
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruNhiuMau();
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
        // Only horizontal speed is used, so a straight fall or jump reads as 0.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// A scale x of ±3.2 is the facing that Movve and Attackk read; positive means facing right.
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
        // Random.Range with ints excludes the top, so roll is 1 to 149: 1–10 walk forward, 11–14 stop
        // if grounded, 80 jumps, and 20/30/40 try skills 1–3 once cooled down.
        int roll = Random.Range(1, 150);
        // att here is last frame's value, because Update sets att after Movve, so no random move
        // runs while an attack is ongoing.
        if (hurt == false && att == false)
        {
            if (roll >= 1 && roll <= 10)
            {
                if(transform.localScale.x > 0)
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
            // Skill1 and Skill2 still check ground and hurt themselves. If they refuse, the
            // cooldown is left as is and a later roll can try again.
            if(roll == 20 && t1 >= max1)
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
    /// On the ground both branches run, so doubleJump is spent at once and no second jump follows
    /// until ground is seen again. Walking off a ledge leaves one jump in the air. Nothing happens
    /// during skill 3.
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
    /// Called every frame while sightAtt holds. It creeps toward the facing side at a quarter of
    /// speed; for example, speed 8 gives 2.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
        
    }
    /// <summary>
    /// sk1 freezes Movve for about a second; the caller in Movve zeroes horizontal motion first.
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
    /// Khoi appears at the probe point after 0.1 s. The skil2 copy follows 0.3 s later at the
    /// probe's x, but at skil2's own y and z.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(Khoi, new Vector3(cek.transform.position.x, cek.transform.position.y, skil2.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        Instantiate(skil2, new Vector3(cek.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Only ground is checked; Update then ends sk3 after about 4 seconds.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // A collider carries one tag, so at most one of these blocks runs per contact.
        if (col.tag == "danh" && sk3 == false)
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;

            // roll is 1 to 8: one hit in eight launches the fighter (10 sideways, jumpHigh up) and
            // sets die; otherwise it gets a flat push of 5, always away from the hitter.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;

                // When the x positions are equal, the else branch runs and the push goes to the
                // negative side.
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
        // Heavy hit with the same knockback roll as "danh", but no sound.
        if (col.tag == "cau" && sk3 == false)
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
        // Heavy hit that sets die with no knockback.
        if (col.tag == "box" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        // Always a light hit that sets die and launches the fighter away from the hitter, even
        // during skill 3.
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

    /// <summary>
    /// Runs every physics step while a "box" trigger overlaps, so the heavy window restarts as soon
    /// as it ends until contact stops.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
    }


    /// <summary>
    /// Handles "cau" objects arriving as solid colliders, with the same heavy hit and knockback
    /// roll as the trigger case.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau" && sk3 == false)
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
