/*
 * Runs the second fighter, a mirror of the first, aimed at the object tagged "ene" and reporting
 * damage through HealthPla. Update advances the start delay and the skill cooldowns, and feeds the
 * Animator. After the delay, Movve rolls a random action, and Update turns the fighter toward its
 * opponent and tests the ground and two sight lines. Skill flags block movement until Update times
 * them out, while coroutines spawn the skill prefabs. Contact with objects tagged danh1, cau1,
 * box1 or bay1 opens a light or heavy hurt window. Update turns each window into steady Mau loss
 * and HealthPla calls until it expires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zaBuPla : MonoBehaviour
{
    /// <summary>
    /// All movement, lunges and knockbacks write this body's velocity directly instead of adding
    /// forces.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject song;
    /// <summary>
    /// The opponent, found by the ene tag; comparing x positions with it picks the facing.
    /// </summary>
    public GameObject plaa;
    bool R, L;
    /// <summary>
    /// Becomes true when skill 1 or skill 3 ends; this class never clears it.
    /// </summary>
    public bool activee;

    /// <summary>
    /// Base walk speed: attacks use a quarter of it and ordinary knockback half of it.
    /// </summary>
    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Set by a 0.1-radius overlap at cek on layers las. That happens after Movve in Update, so
    /// Movve and the skills use last frame's value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Allows a single extra jump in the air; any grounded frame clears it again.
    /// </summary>
    public bool doubleJump;

    public Transform cek;
    public LayerMask las;

    /// <summary>
    /// The attack state. Movve refuses to act while it is true, but that check sees the previous
    /// frame, since the sight test runs later in Update.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public GameObject skil2;
    public GameObject skil3;

    /// <summary>
    /// sk1 holds movement off for just over 1 s and sk3 for just over 3 s, timed by demSkil1 and
    /// demSkil3.
    /// </summary>
    public bool sk1;
    public bool sk3;
    public float demSkil1, demSkil3;
    /// <summary>
    /// Start-delay clock. Movve cannot run until it passes 3 seconds.
    /// </summary>
    public float demm;
    /// <summary>
    /// Shared start point and the two end points of the long and short sight lines.
    /// </summary>
    public Transform stat, endd,attt;
    public bool sight,sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Per-skill cooldown clocks: skill n may fire only once tn has reached maxn, and firing sets
    /// tn back to 0.
    /// </summary>
    public float t1,t2,t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt mirrors whether either window is open. hurt1 is the light window lasting hu1 seconds,
    /// and hurt2 the heavy one lasting hu2.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    /// <summary>
    /// Time spent in each window. Extra hits leave it running, so the window still closes hu
    /// seconds after it opened.
    /// </summary>
    float ht1, ht2;

    /// <summary>
    /// Knockdown flag for the Animator. It stays on only while one of the two windows remains open.
    /// </summary>
    public bool die;
    /// <summary>
    /// Defeat flag driven by HealthPla.Mau rather than this component's Mau. Once set here, it
    /// stays set.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Local health that the windows drain, at 1 per second for the light one and 2 per second for
    /// the heavy one.
    /// </summary>
    public float Mau;
    public float mauMax;

    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // An object tagged ene must exist, or the position comparison in Update has nothing to
        // read.
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Increments only while below 3, leaving it just above 3 for good.
        if(demm<3)
        {
           demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();
        if(HealthPla.Mau<=0)
        {
            chet = true;
        }
        // Movement is skipped during skills, hurt windows, the start delay and after defeat.
        if(!sk1&&!sk3&&!hurt&&demm>3&&!chet) Movve();
        ground=Physics2D.OverlapCircle(cek.transform.position,0.1f,las);
    
        // The turn coroutine started here flips the sprite 0.5 s later, using the comparison made
        // now.
        if(transform.position.x>plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }

        if (ground) {
            doubleJump = false;
        }

       
        if(!hurt)
        {
             Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
             sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

             Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
             sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        if(sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
       


        if(sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1>1)
            {
                demSkil1 = 0;
                sk1 = false;
                activee = true;
            }
            
        }
        else
        {
            demSkil1 = 0;
        }

        if(sk3)
        {
            demSkil3 += Time.deltaTime;
            // The skill 3 flag lasts just over 3 s, independent of Skill3Effect's own roughly 3 s of
            // spawns.
            if(demSkil3>3)
            {
                demSkil3 = 0;
                activee = true;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // While the light window is open, Mau falls by the frame time, HealthPla is told each
        // frame, and sk3 is cancelled.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            sk3 = false;
            ht1 = ht1 + Time.deltaTime;
            if(ht1>hu1)
            {
                // At expiry, the light window hands hurt and die over to the heavy one. For
                // example, if hurt2 is still set, hurt remains true.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // The heavy window drains twice as fast; with hu2 = 1 it removes about 2 from Mau.
        if(hurt2)
        {
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            sk3 = false;
            ht2 = ht2 + Time.deltaTime;
            if (ht2 > hu2)
            {
                // Symmetric with the light window: when the heavy window closes, hurt stays on
                // only if hurt1 is still open.
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }

    }

    /// <summary>
    /// After half a second, the sprite is set to face negative x at a size of 3.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3, 3,1);
            
    }
    /// <summary>
    /// After half a second, the sprite is set to face positive x at a size of 3.
    /// </summary>
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3, 3, 1);

    }


    /// <summary>
    /// Pushes every state flag and the absolute horizontal speed to the Animator, before Update
    /// changes them this frame.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// The roll falls between 1 and 149 inclusive. Ten values walk, four brake on the ground, and
    /// 20, 30, 40 and 80 trigger skill 1, skill 2, skill 3 and a jump.
    /// </summary>
    void Movve()
    {
        // Random resolves to UnityEngine.Random here, since System is not imported.
        int roll = Random.Range(1, 150);

        if (!hurt&&!att)
        {
            if (roll>=1&&roll<=10)
            {
                // A positive x scale means facing right, so the walk follows the sprite.
                if(transform.localScale.x>0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
               
            }
            

            if(roll>10 && roll < 15&&ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if(roll==80)
            {
                Jumpp();
            } 

            // Braking before Skill1 makes skill 1 start from a standstill.
            if(roll == 20 && t1>=max1)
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
    /// A grounded call and an airborne call with doubleJump false both set the vertical speed to
    /// jumpHigh. Either way, doubleJump is then set.
    /// </summary>
    public void Jumpp()
    {
        if(ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!doubleJump) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att and pushes forward at speed/4 without touching vertical speed.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
       


        
    }

    /// <summary>
    /// Fires only when grounded and unhurt. It spawns song at a fixed world point and locks
    /// movement through sk1.
    /// </summary>
    public void Skill1()
    {
        if (ground&&!hurt)
        {
            t1 = 0;
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            sk1 = true;
        }
        
    }

    /// <summary>
    /// Only restarts the cooldown and launches the coroutine; no flag blocks Movve during skill 2.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            StartCoroutine(Skill2Effect());
            
        }
        
    }

    /// <summary>
    /// Starts with a lunge, then places two skil2 prefabs half a second apart at the fighter's
    /// position at each moment.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        Attackk();        
        Instantiate(skil2, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.5f);
        Instantiate(skil2, transform.position, Quaternion.identity);
        
    }


    /// <summary>
    /// sk3 must be set before the coroutine starts, because Update times its 3-second lock from
    /// that flag.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt)
        {
            sk3 = true;
            t3 = 0;
            StartCoroutine(Skill3Effect());
        }

    }

    /// <summary>
    /// Two song spawns 0.3 s apart, then ten skil3 spawns at 0.3 s intervals, each at the current
    /// position.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3f);
        Instantiate(skil3, transform.position, Quaternion.identity);

    }

    /// <summary>
    /// Tags ending in 1 select the hit type. danh1 and bay1 open the light window, cau1 and box1
    /// the heavy one, and only danh1 plays the sound.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {            
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // With results 1 to 8, a roll of 1 (12.5%) adds the knockdown and a jump-height launch
            // away from the attacker.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // The sign of the launch is chosen so the fighter always moves away from the
                // collider that hit it.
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
                    mybody.velocity = new Vector2(speed/2, 0);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
           
        }

        if (col.tag == "cau1")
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
                    mybody.velocity = new Vector2(speed / 2, 0);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

            
        }

       

        // A box1 contact knocks the fighter down at once but leaves its velocity alone.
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
                // The launch speed is a fixed 10 sideways and jumpHigh upward.
                mybody.velocity = new Vector2(10, jumpHigh);

            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }

        }
    }

    /// <summary>
    /// As long as the box1 trigger overlaps, this keeps the heavy window and knockdown switched on
    /// every physics step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;            
        }
    }


    /// <summary>
    /// Solid cau1 colliders deal the same heavy hit as the cau1 trigger.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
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
                    mybody.velocity = new Vector2(speed / 2, 0);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }

    /// <summary>
    /// Each physics step of ongoing contact repeats the hit, with a fresh knockdown roll and
    /// knockback.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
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
                    mybody.velocity = new Vector2(speed / 2, 0);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }

}
