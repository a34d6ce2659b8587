/*
 * Runs a computer-controlled fighter. It turns to face the object tagged "ene", wanders and picks
 * actions at random, attacks when a line cast hits the mask mas, and reacts to hits from tagged
 * colliders. Update is the hub: it advances the timers, pushes state to the Animator through
 * Animm, runs Movve once the 3-second start delay has passed, then resolves facing, attack, the
 * two timed skills and the hurt timers. Movve, Jumpp, Attackk and the Skill methods only set
 * flags, timers and velocity, and Update later ages and clears those flags. Death is read from the
 * static HealthPla.Mau, while bleeding drains this object's own Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MadarPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// The target this fighter turns toward. It is found once in Start by the "ene" tag, and Update
    /// reads its position every frame.
    /// </summary>
    public GameObject plaa;
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set every Update from an overlap circle of radius 0.1 at cek against the layers in las.
    /// Jumpp, Skill1, Skill2 and Skill3 all check it.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Marks that the extra jump in Jumpp has been used; Update clears it whenever ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public GameObject susa;
    /// <summary>
    /// True while sightAtt holds and the fighter is neither hurt nor dead; Movve does nothing while
    /// it is set.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform cek2;
    public GameObject skil2;
    public GameObject skil1;
    public GameObject skil22;
    /// <summary>
    /// Skill 1 is in progress; Update clears it once demSkil1 passes 2 seconds.
    /// </summary>
    public bool sk1;
    /// <summary>
    /// Skill 3 is in progress for about 10 seconds. While it runs, speed is 3 and jumpHigh is 0,
    /// Jumpp does nothing, most hits cause no hurt, and Skill2 takes its other path.
    /// </summary>
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    public GameObject Giaapp;
    public Transform stat;
    public Transform endd;
    public Transform attt;
    /// <summary>
    /// Results of the two line casts from stat against mas, to endd and to attt. Only sightAtt
    /// drives behaviour here.
    /// </summary>
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Start delay in seconds. Update adds frame time until the value reaches at least 3, then
    /// stops adding, and Movve runs only once it is above 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Seconds since skills 1, 2 and 3 were last used. Movve fires a skill only when its timer is
    /// at or above the matching max, and starting a skill resets that timer to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt stops Movve, the attack and the sight casts. hurt1 and hurt2 are separate bleeds, timed
    /// by ht1 against hu1 and by ht2 against hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// Here die and chet only feed Animator bools. die is cleared when the last running bleed ends;
    /// chet is set once HealthPla.Mau reaches 0, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Local health, filled from mauMax in Start and drained by the bleeds; the death check reads
    /// HealthPla.Mau instead.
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
        // This needs an object tagged "ene" to exist when Start runs, since plaa is not looked up
        // again.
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

        // Animm runs before this frame's changes, so the Animator receives the flags and the
        // ground value left by the previous frame.
        Animm();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt && demm>3 && !chet)
        {
             Movve();
        }

        // This is computed after Movve, so a jump or skill chosen this frame uses last frame's
        // ground result.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);



        // A new coroutine starts every frame, and each one sets the facing scale 0.5 s later.
        // Facing therefore follows the target's side with about half a second of lag.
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

        // While hurt the sight flags keep their last values; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // The attack is re-applied every frame while the red cast hits. When the cast misses, att
        // drops at once so Movve can act again.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Skill 1 lasts just over 2 seconds. The skil1 object is shown only while skill 3 is also
        // active, and it is hidden whenever skill 1 is off.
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

        } else
        {
            skil1.SetActive(false);
            demSkil1 = 0; 
        }

        if (sk3)
        {
            // Random.Range with ints excludes the upper bound, so roll is 1 to 9 and "attack"
            // plays on Giaapp with a 1-in-9 chance each frame.
            int roll = Random.Range(1, 10);
            if (roll == 3){
                Giaapp.GetComponent<Animator>().Play("attack");
            }
            
            // These assignments override speed and jumpHigh every frame, so inspector values do
            // not last: they are 3 and 0 during skill 3 and 10 and 12 otherwise.
            speed = 3;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        } else
        {
            jumpHigh = 12;
            speed = 10;
            demSkil3 = 0;
        }



        // Bleed 1 drains Mau at 1 per second for hu1 seconds and calls HealthPla.TruMau every
        // frame. Bleed 2 below drains at 2 per second for hu2 seconds and calls TruNhiuMau.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // When one bleed ends, hurt and die stay set only if the other bleed is still
                // running. For example, if hurt1 ends while hurt2 is true, hurt stays true and die
                // is unchanged.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }

        }

        if (hurt2)
        {
            Mau -= 2* Time.deltaTime;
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
    /// The speed parameter is the absolute horizontal velocity, so walking either way reads as
    /// positive.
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
    /// The sign of scale x is the facing read by Movve, Attackk and Skill2: -2.2 faces left and 2.2
    /// faces right, with y kept at 2.4.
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
        // roll is 1 to 149, and each frame picks at most one outcome. Values 1 to 10 walk forward
        // at speed; 11 to 14 stop the fighter if it is grounded. The values 80, 20, 30 and 40 each
        // have a 1-in-149 chance and trigger a jump or skill 1, 2 or 3, once that skill's cooldown
        // has run.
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

            if (roll == 20 && t1 >= max1)
            {
                // Skill 1 and skill 3 halt horizontal motion before they start; skill 2 does not.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll == 30 && t2 >= max2)
            {
                Skill2();
            }

            if (roll == 40 && t3>=max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }


    }

    /// <summary>
    /// Both blocks can run in one call: on the ground with the extra jump unused, the first sets
    /// the jump speed and the second repeats it and marks doubleJump. In the air only the second
    /// block can fire. Skill 3 blocks both.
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
    /// Marks the attack and creeps forward in the facing direction at a quarter of speed: 2.5
    /// normally, or 0.75 during skill 3 when speed is 3.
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
    /// Starts skill 1 only on the ground and when not hurt; Update then times it.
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
    /// sk3 picks one of two paths, and both reset t2. Without skill 3 the fighter must be grounded
    /// and not hurt; it fires the skil2 trigger and spawns skil2 at cek2 0.1 s later. With skill 3
    /// neither check applies, and skil22 spawns 5 units ahead at the fixed height 10.32, keeping
    /// the prefab's z.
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
    /// Only a grounded call starts skill 3 and resets its cooldown; otherwise the call does
    /// nothing.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A "danh1" hit starts bleed 1 and plays the sound unless skill 3 is active. The knockback
        // below applies even during skill 3.
        if (col.tag == "danh1")
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // roll is 1 to 8, so 1 hit in 8 is heavy. A heavy hit sets die and throws the fighter
            // away from the collider at 10 with upward speed jumpHigh (0 during skill 3). Other
            // hits push it 5 away with vertical speed zeroed.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (!sk3)
                {
                    die = true;
                }


                // Away means positive x when this fighter is to the right of the collider.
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

        // Works like "danh1" but starts bleed 2 and plays no sound.
        if (col.tag == "cau1")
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

        // A "box1" trigger sets bleed 2 and die with no knockback. OnTriggerStay2D repeats this
        // while the overlap lasts, so bleed 2 restarts as soon as it expires.
        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // A "bay1" hit ignores skill 3: it always starts bleed 1, sets die and throws the fighter
        // away from the collider.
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
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// Handles "cau1" as a solid collision rather than a trigger. Unlike the trigger version, it
    /// does nothing at all during skill 3.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            // Uses the same 1-in-8 split between heavy and light hits as the trigger handlers.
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
