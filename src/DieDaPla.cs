/*
 * Drives a computer-controlled fighter that turns toward and fights the object tagged "ene". Each
 * frame, Update advances its timers, refreshes the ground and line-of-sight checks, lets Movve
 * roll a random action, and applies any hit effects. Movve picks walking, jumping and skills from
 * one random roll, and each skill waits on its own cooldown: t1 to t3 must reach max1 to max3.
 * Skill3 starts an airborne phase (sk3) that changes what Attackk, Skill1 and Skill2 spawn. The
 * hit handlers only set hurt1, hurt2, hurt, die and a knockback velocity. Update then drains Mau
 * and the static HealthPla over hu1 or hu2 seconds and clears those flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DieDaPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Smoke-like companions spawned at the same point as the skill prefabs in Skill1, Skill2 and
    /// Skill3.
    /// </summary>
    public GameObject khoi1, khoi2;
    /// <summary>
    /// Start overwrites this by tag lookup, and Update reads its position every frame for facing
    /// and for the Skill3 range check.
    /// </summary>
    public GameObject plaa;
    private bool R;
    private bool L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe centre (radius 0.1 against las), also the spawn point for attt1 and attt2
    /// during sk3.
    /// </summary>
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject attt1, attt2;

    public GameObject skil1;
    /// <summary>
    /// Spawn point for skil2 when not in the sk3 phase.
    /// </summary>
    public Transform cek1;


    public GameObject skil2,skil22;

    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;

    public GameObject skil3;

    /// <summary>
    /// Shared start of both linecasts: stat to endd sets sight, stat to attt sets sightAtt, each
    /// tested against mas.
    /// </summary>
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;


    /// <summary>
    /// Counts up from 0 and stops incrementing once it reaches 3; Movve runs only after it passes
    /// 3, which gives about 3 seconds of idle time after Start.
    /// </summary>
    public float demm;
    /// <summary>
    /// Cooldown clocks that grow every frame without limit; a skill resets its own clock to 0, and
    /// Movve allows the skill again once the clock reaches the matching max value.
    /// </summary>
    public float t1,t2,t3;
    public float max1,max2,max3;

    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Durations in seconds of the hurt1 and hurt2 effects, measured by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1, ht2;

    /// <summary>
    /// die marks a knockdown hit, while chet is set once HealthPla.Mau reaches 0 and is never
    /// cleared here; chet stops both Movve and Attackk.
    /// </summary>
    public bool die,chet;

    // Start is called before the first frame update
    public float Mau,mauMax;

    void Start()
    {
        Mau = mauMax;
        demm = 0f;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        // If no object carries the tag, plaa stays null and the position comparisons in Update and
        // Movve throw every frame.
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(demm < 3f)
        {
            demm += Time.deltaTime;
        }
        
         // Caps height at y = 1.5, which also limits how high the zero-gravity Skill3 rise can
         // carry the body.
         if(transform.position.y > 1.5f)
        {
            transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        // Defeat comes from the shared static HealthPla.Mau, not from this object's own Mau.
        if (HealthPla.Mau <= 0f)
        {
            chet = true;
        }
        // This gate does not check sk3, so skill rolls keep firing during the airborne phase and
        // take the sk3 branches of Skill1 and Skill2.
        if(hurt == false && demm > 3f && chet==false)
        {
            Movve();
        }
        
        
        // The ground check runs after Movve, so Movve and Jumpp see last frame's ground value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A new coroutine starts every frame, and each one applies its scale 0.5 s later. At any
        // moment the facing therefore reflects which side the opponent was on half a second
        // earlier.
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

        // Skipped while hurt or in sk3, so sight and sightAtt keep their last values; a stale true
        // sightAtt keeps calling Attackk through the sk3 phase.
        if(hurt==false && sk3==false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);


            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        if (sightAtt == true && hurt == false && chet == false)
        {

            Attackk();

        }
        else
        {
            att = false;
        }
     

        if (sk3 == true)
        {
            // Random.Range with int bounds excludes the upper one, so roll is 1..29 and an extra
            // airborne attack fires on about 1 frame in 29.
            int roll = Random.Range(1, 30);
            if(roll == 3)
            {
                Attackk();
            }
            
            demSkil3 += Time.deltaTime;
            // Zero gravity holds the body in the air until demSkil3 passes 4 s. The phase then
            // ends with one skil3 spawned at the current position, and the else branch restores
            // gravity 3.
            mybody.gravityScale = 0;
            if (demSkil3 > 4)
            {
                demSkil3 = 0f;
                sk3 = false;
                Instantiate(skil3, transform.position, Quaternion.identity);
            }
        }
        else
        {
            mybody.gravityScale = 3;
            demSkil3 = 0f;
        }

        if (hurt1 == true)
        {
            // Drains 1 unit of Mau per second and calls HealthPla.TruMau once per frame while the
            // effect lasts.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            
            ht1 += Time.deltaTime;
            // When hu1 runs out, hurt stays true only if hurt2 is still running, and die survives
            // only if both are. A new hit does not reset ht1, so repeat hits never extend the
            // effect.
            if (ht1 > hu1)
            {
                die = die && hurt2;           
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        if (hurt2 == true)
        {
            // Drains twice as fast as hurt1; with hu2 = 1, roughly 2 units of Mau are lost.
            Mau -= 2*Time.deltaTime;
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
        transform.localScale = new Vector3(-3.5f, 3.5f, 1);
    }

    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
    }
    /// <summary>
    /// Parameter names must match those in the Animator controller.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {
        // The roll is 1..149: 1–10 walks (10 in 149 per frame), 11–14 stops if grounded, 21–24
        // tries Skill1, 31–37 Skill2, 41–44 Skill3 and 80 jumps. Any other value leaves the
        // velocity as it was.
        int roll = Random.Range(1, 150);
        if (hurt == false && att == false)
        {
            if (roll >= 1 && roll <= 10)
            {
                // The sign of localScale.x, set by the turn coroutines, is the facing direction.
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

            if (roll > 20 && roll < 25)
            {
                    if (t1 >= max1)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill1();
                    }
            }

            if (roll > 30 && roll < 38)
            {
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
            }

            if (roll > 40 && roll < 45)
            {
                // Skill3 is only tried when the opponent is within 8 units horizontally.
                if (Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8)
                {
                    if (t3 >= max3)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill3();
                    }
                }
            }
        }
    }

    /// <summary>
    /// From the ground both branches run with the same velocity and doubleJump becomes true.
    /// Leaving a ledge without jumping leaves doubleJump false, which allows one jump in the air.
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
    /// In sk3 this spawns two attack prefabs at cek without setting att. Otherwise att stays true
    /// until sightAtt fails, which blocks Movve's actions while the body lunges at a quarter of
    /// speed.
    /// </summary>
    public void Attackk()
    {
        if(sk3==true)
        {
            Instantiate(attt1, cek.transform.position, Quaternion.identity);
            Instantiate(attt2, cek.transform.position, Quaternion.identity);
        }
        else
        {
            att = true;
            if (transform.localScale.x > 0f)
            {
                mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
            }
        }
        
    }

    /// <summary>
    /// Both branches reset t1. The sk3 branch ignores ground and spawns at a fixed y of -4.26
    /// instead of at the airborne body.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3==false)
        {
            t1 = 0f;
            Instantiate(khoi1,transform.position,Quaternion.identity);
            Instantiate(skil1, transform.position, Quaternion.identity);
        }

        if(sk3==true)
        {
            t1 = 0f;
            Instantiate(khoi1, new Vector3(transform.position.x, -4.26f, transform.position.z), Quaternion.identity);
            Instantiate(skil1, new Vector3(transform.position.x, -4.26f, transform.position.z), Quaternion.identity);
        }
    }

    /// <summary>
    /// Outside sk3 this spawns at cek1; during sk3 it spawns skil22 at the body's own position.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3==false)
        {
          
            t2 = 0f;
            Instantiate(khoi2, cek1.transform.position, Quaternion.identity);
            Instantiate(skil2, cek1.transform.position, Quaternion.identity);
        }

        if(sk3==true)
        {
            t2 = 0f;
            Instantiate(khoi2, transform.position, Quaternion.identity);
            Instantiate(skil22, transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Starts the roughly 4-second airborne phase: gravity off plus a Jumpp impulse for the rise.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false)
        {
         
            t3 = 0f;
            Instantiate(khoi2,transform.position,Quaternion.identity);
            sk3 = true;
            mybody.gravityScale = 0;
            Jumpp();
        }
    }


    /// <summary>
    /// Each hit tag chooses which hurt timer starts. Random.Range(1, 9) gives 1..8, so a 1 in 8
    /// knockdown sets die and throws the body away from the collider at full speed and jumpHigh.
    /// Otherwise the body slides away at half speed with its vertical speed zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {

            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            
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



        // Same knockback roll as "danh1", but it starts the faster hurt2 drain and plays no sound.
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

        // Sets the flags with no knockback. OnTriggerStay2D repeats this while overlapping, so the
        // flags come back after hu2 expires.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a knockdown, with a fixed horizontal speed of 10 instead of speed.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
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
    /// The same "cau1" response for non-trigger colliders.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
        {
            hurt = true;
            hurt2=true;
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
    /// Re-rolls on every physics step of contact, so the knockdown chance builds up the longer the
    /// contact lasts.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
