/*
 * Drives a fighter that acts on its own every frame. After a three-second start delay, Update
 * calls Movve, which rolls a random number to walk, stop, jump or start one of three skills. Line
 * casts from stat decide when to attack, and the facing turns toward the object found by tag ene
 * with a half-second lag. Skill 3 freezes movement for six seconds while a coroutine spawns a
 * timed series of prefabs. The trigger and collision callbacks set hurt, die and the Mau drain the
 * way Itachhii does, and Animm publishes the flags to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Painpl : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// khoi, rock, Maskk and Wofl are the prefabs spawned by Skill3Effect.
    /// </summary>
    public GameObject khoi;
    /// <summary>
    /// plaa is the facing target. Start finds it by tag ene and Update reads its position every
    /// frame, so an object with that tag has to exist when Start runs.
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

    public Transform cek2;

    public Transform cek31;
    public Transform cek32;
    public Transform cek33;
    public Transform sumon;
    public GameObject skil2;
    public GameObject rock;
    public GameObject Maskk;
    public GameObject Wofl;
    /// <summary>
    /// sk1 blocks Movve for 2 seconds, and sk3 blocks Movve and attacks for 6 seconds. demSkil1 and
    /// demSkil3 count those times.
    /// </summary>
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;

    /// <summary>
    /// demm counts up to the three-second delay before Movve may run.
    /// </summary>
    public float demm;
    /// <summary>
    /// stat is the start of both sight casts, endd is the end of the sight line and attt is the end
    /// of the attack line.
    /// </summary>
    public Transform stat;
    public Transform endd;
    public Transform attt;

    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// t1 to t3 count seconds since each skill last fired. Movve starts a skill only once its timer
    /// reaches max1, max2 or max3.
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

    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Every skill timer starts at zero together with demm. Example: with max1 at 5, skill 1 can
    /// first fire 5 seconds in, which is two seconds after Movve starts running.
    /// </summary>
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();

        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Movve runs only after the delay and while not hurt, chet, sk1 or sk3, so rolls pause
        // during skills and hit reactions.
        if (!hurt && demm > 3 && !chet && !sk3 && !sk1)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(cek.transform.position, .1f, las);

        // A new TurnLeft or TurnRight coroutine starts every frame, and each flips the scale 0.5
        // seconds later. The facing therefore follows the target's side with that lag, and turns
        // already queued for the old side still land for up to half a second after the target
        // crosses over.
        if(transform.position.x > plaa.transform.position.x)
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

        // The sight flags keep their last value while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            // Linecast returns the first hit on layers mas between the two points, and that result
            // converts to true when something is hit.
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs every frame while sightAtt holds, so att stays true and the lunge keeps
        // being applied. Once the attack line sees nothing, att is cleared at once rather than
        // through a timer.
        if (sightAtt && !sk3 && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }


        // In this class sk1 only drives the Animator flag and blocks Movve. It ends after 2
        // seconds.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // speed and jumpHigh are overwritten every frame: both are 0 during skill 3, which lasts 6
        // seconds, and they are 10 and 12 otherwise.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 6)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            speed = 10;
            jumpHigh = 12;
            demSkil3 = 0;
        }

        // When one hurt timer ends, hurt and die stay set only if the other is still running.
        // Example: with hu2 at 1, a cau1 hit drains about 2 Mau over one second.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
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
        if (hurt2)
        {
            Mau -= 2*Time.deltaTime;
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
    /// Only the sign of x matters for facing. Movve and Attackk read it to pick their direction.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.5f, 2.5f, 1);
    }

    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.5f, 2.5f, 1);
    }

    /// <summary>
    /// Called before this frame's checks, so the Animator sees the flags left by the previous
    /// frame.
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
    /// roll falls in 1..99, because the int overload of Random.Range leaves out its upper bound. 1-10
    /// walks forward, 11-14 stops on the ground, 80 jumps, 70 starts skill 3, 21-29 starts skill 1
    /// and 31-49 starts skill 2. The values 15-20, 30 and 50-99 do nothing.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 100);
        // Walking and stopping set x velocity only on the frame they are rolled, and the body
        // keeps that velocity until another branch, an attack or a hit changes it. At 60 frames
        // per second, 10 of 99 rolls start a walk about six times a second.
        if (!hurt && !att)
        {
            if(roll >= 1 && roll <= 10)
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
            if (roll == 70 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
        // Skill 1 and skill 2 can start even while att is true, because they sit outside the hurt
        // and attack check.
        if (roll > 20 && roll<30 && t1 >= max1)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill1();
        }
        if (roll > 30 && roll < 50 && t2 >= max2)
        {
            Skill2();
        }
    }

    /// <summary>
    /// On the ground both branches run, so the jump also sets doubleJump. Update clears it again
    /// while grounded, and in the air one extra jump is allowed. Both branches are skipped during
    /// skill 3.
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
    /// Attackk lunges at a quarter of speed in the facing direction, which is 2.5 units per second
    /// at the normal speed of 10.
    /// </summary>
    public void Attackk()
    {
        att = true;


        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }

    }

    /// <summary>
    /// Skill1 only sets sk1 and does not check ground.
    /// </summary>
    public void Skill1()
    {
        if (!hurt)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Skill2 needs ground and spawns skil2 at cek2 0.2 seconds after the skil2 trigger, without
    /// pausing movement.
    /// </summary>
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
        yield return new WaitForSeconds(0.2f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Skill3 freezes the fighter through sk3 and starts the spawn sequence.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }
    }

    /// <summary>
    /// Spawns happen 0.1, 0.6, 0.8, 1.0, 2.0 and 4.0 seconds after the start. First khoi appears at
    /// the body, then rocks at cek31, cek32 and cek33 in turn, then Maskk at sumon, and finally
    /// khoi and Wofl together at sumon. All of this falls inside the 6-second sk3 window.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(khoi, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Instantiate(rock, cek31.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        Instantiate(rock, cek32.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        Instantiate(rock, cek33.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1f);
        Instantiate(Maskk, sumon.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(2f);
        Instantiate(khoi, sumon.transform.position, Quaternion.identity);
        Instantiate(Wofl, sumon.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Every hit type here, bay1 included, is ignored during skill 3.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1" && !sk3)
        {
            
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // roll falls in 1..8, so there is a 1 in 8 chance of a knockdown that launches the
            // fighter away from the hit at x speed 10. Otherwise it slides back at speed 5.
            int roll = Random.Range(1, 9);
            if(roll == 1)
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
        if (col.tag == "cau1" && !sk3)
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

        
        // box1 knocks the fighter down without knockback. OnTriggerStay2D sets the same flags each
        // frame of overlap, so the drain restarts as soon as hurt2 ends.
        if(col.tag == "box1" && !sk3)
        {
            
            hurt = true;
            hurt2 = true;
            die = true;

        }

        // bay1 always knocks the fighter down and launches it away from the hit with jumpHigh,
        // which is 12 outside skill 3.
        if(col.tag == "bay1" && !sk3)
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
    /// A cau1 hit on a solid collider is handled like the trigger case.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if( col.gameObject.tag == "cau1" && !sk3)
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
