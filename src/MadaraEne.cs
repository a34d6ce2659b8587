/*
 * Runs a computer-controlled fighter with the same logic as MadarPla.cs, with the targets
 * mirrored. It faces the object tagged "pla", reads death from the static HealthEne.Mau, calls
 * HealthEne's drain methods, and takes hits from the tags "danh", "cau", "box" and "bay". Update
 * advances the start delay and the cooldowns, feeds the Animator, runs Movve after 3 seconds, then
 * resolves facing, attack, skills and bleeds. Unlike MadarPla, it looks its target up again every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MadaraEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// The object tagged "pla"; its x position decides which way this fighter faces.
    /// </summary>
    public GameObject plaa;
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Refreshed every Update by a 0.1-radius overlap circle at cek against las. The jump and every
    /// skill start need it.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared whenever the fighter is grounded; set when Jumpp uses its extra jump.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public GameObject susa;
    /// <summary>
    /// Set while the red cast hits and the fighter is neither hurt nor dead; while it is true,
    /// Movve skips every action.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform cek2;
    public GameObject skil2;
    public GameObject skil1;
    public GameObject skil22;
    /// <summary>
    /// sk1 lasts just over 2 seconds. sk3 lasts just over 10 seconds, and it changes speed,
    /// jumping, hit reactions and the Skill2 path.
    /// </summary>
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    public GameObject Giaapp;
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Counts up to at least 3 seconds and then stops; Movve waits until it is above 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Cooldown timers for the three skills. A skill is eligible when its timer is at least the
    /// matching max, and using the skill zeroes the timer.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt pauses Movve, the attack and the sight casts; hurt1 and hurt2 are independent bleeds
    /// with durations hu1 and hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die is cleared when the last running bleed ends. chet latches true when HealthEne.Mau
    /// reaches 0.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Drained locally by the bleeds; the death check uses HealthEne.Mau, not this value.
    /// </summary>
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
        // The target is re-found by tag every frame, so it stays valid if the "pla" object is
        // replaced.
        plaa = GameObject.FindGameObjectWithTag("pla");
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();
        // Nothing here resets chet, so once it is set, movement and attacks stop for good.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt && demm > 3 && !chet)
        {
            Movve();
        }

        // Evaluated after Movve, so this frame's jump and skill checks use the previous ground
        // value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);



        // Each frame starts a coroutine that applies the facing scale 0.5 s later, giving turns a
        // half-second lag.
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

        // While hurt, sight and sightAtt keep their old values, and the attack below is skipped
        // anyway.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs every frame the cast hits; a miss clears att immediately.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Shows the skil1 object only while skills 1 and 3 overlap, and hides it once skill 1 is
        // off.
        if (sk1)
        {
            if (sk3)
            {
                skil1.SetActive(true);
            }
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else
        {
            skil1.SetActive(false);
            demSkil1 = 0;
        }

        if (sk3)
        {
            // roll is 1 to 9, so Giaapp plays "attack" in about 1 frame in 9 during skill 3.
            int roll = Random.Range(1, 10);
            if (roll == 3)
            {
                Giaapp.GetComponent<Animator>().Play("attack");
            }

            // Overwritten every frame, so speed and jumpHigh are 3 and 0 during skill 3 and 10 and
            // 12 otherwise.
            speed = 3;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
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



        // Bleed 1 drains 1 per second and calls HealthEne.TruMau each frame; bleed 2 drains 2 per
        // second and calls TruNhiuMau.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt and die survive the end of this bleed only while the other bleed is still
                // active.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }

        }

        if (hurt2)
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

    /// <summary>
    /// Passes the absolute horizontal speed to the Animator, so its sign does not matter.
    /// </summary>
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
    /// The scale sign sets facing: -2.2 faces left and 2.2 faces right, and Movve, Attackk and
    /// Skill2 read it.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.2f, 2.4f, 1f);
    }

    IEnumerator TurnRight()
    {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(2.2f, 2.4f, 1f);

    }

    void Movve()
    {
        // roll is 1 to 149: 1 to 10 walks, 11 to 14 stops when grounded, and the single values 80,
        // 20, 30 and 40 try a jump or skill 1, 2 or 3.
        int roll = Random.Range(1, 150);

        if (!hurt && !att)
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

            if (roll > 10 && roll < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }

            if (roll == 80)
            {
                Jumpp();
            }

            if (roll == 20 && t1>=max1)
            {
                // Skills 1 and 3 zero horizontal velocity before they start.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll == 30 && t2>=max2 )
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
    /// Grounded with the extra jump unused, both blocks run and doubleJump is marked at once; in
    /// the air only an unused extra jump works. Skill 3 disables both.
    /// </summary>
    public void Jumpp()
    {
        if (ground && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!doubleJump && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Moves forward at speed / 4, for example 2.5 at speed 10, in the facing direction.
    /// </summary>
    public void Attackk ()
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
    /// Requires ground and no hurt; Update ends it after about 2 seconds.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Without skill 3 it plays the skil2 trigger and spawns skil2 at cek2 after 0.1 s, but only
    /// when grounded and not hurt. With skill 3 it spawns skil22 5 units ahead at height 10.32 with
    /// no ground or hurt check. Both paths reset t2.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk3)
        {
            t2 = 0;

            myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }

        if (sk3)
        {
            t2 = 0;
            susa.GetComponent<Animator>().Play("run");
            if (transform.localScale.x > 0)
            {
                Instantiate(skil22, new Vector3(transform.position.x + 5, 10.32f, skil22.transform.position.z), Quaternion.identity);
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
    }

    /// <summary>
    /// Starts skill 3 and resets its cooldown only when grounded.
    /// </summary>
    public void Skill3 ()
    {
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Outside skill 3, a "danh" hit plays the sound and starts bleed 1; the knockback still
        // happens during skill 3.
        if (col.tag == "danh")
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // roll is 1 to 8, so 1 hit in 8 is heavy. A heavy hit sets die and launches the
            // fighter at 10 away with upward speed jumpHigh; otherwise it is pushed 5 away with
            // vertical speed zeroed.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (!sk3)
                {
                    die = true;
                }


                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }

        // Same as "danh" except that it starts bleed 2 and plays no sound.
        if (col.tag == "cau")
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
            }
            int roll = Random.Range(1, 9);
            if (roll == 1)
            { 
                if (!sk3)
                {
                    die = true;
                }

                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }

        // Together with OnTriggerStay2D, a "box" overlap keeps bleed 2 and die set for as long as
        // it lasts, unless skill 3 is active.
        if (col.tag=="box" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // A "bay" hit applies even during skill 3: it starts bleed 1, sets die and always launches
        // the fighter.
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
    void OnTriggerStay2D (Collider2D col)
    {
        if (col.tag=="box"&& !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid "cau" collision has the same effect as the trigger, but it is skipped entirely
    /// during skill 3.
    /// </summary>
    void OnCollisionEnter2D (Collision2D col)
    {
        if (col.gameObject.tag=="cau" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll==1)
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
            else
            {
                if (transform.position.x > col.transform.position.x)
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
}
