/*
 * Drives a 2D enemy that walks, jumps, attacks and casts three skills at random while turning
 * toward the object tagged "pla". Update advances the cooldown clocks t1 to t3 and feeds the state
 * flags to the Animator. It calls Movve only when no skill, hurt state, start delay or chet flag
 * blocks it, and Movve rolls a number each frame that may call Jumpp or Skill1 to Skill3. Physics
 * callbacks set hurt, hurt1, hurt2 and die on contact with tagged objects; Update then counts
 * those windows down, drains Mau and calls HealthEne each frame they last. Facing is set by
 * delayed coroutines, and Movve and Attackk read it back from the sign of localScale.x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TobiramaEm : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set each frame by a 0.1-radius circle check at cek against las. Movve runs before that
    /// check, so it reads the previous frame's value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once Jumpp has used its free jump; Update clears it whenever ground holds.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    /// <summary>
    /// Set by Attackk while the attack line hits and cleared otherwise; while it is true, Movve
    /// does nothing.
    /// </summary>
    public bool att;

    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject skil2;

    public GameObject skil3;
    /// <summary>
    /// Set by Skill1 and cleared by Update once demSkil1 passes 1 second; Movve is blocked while it
    /// is set.
    /// </summary>
    public bool sk1;
    /// <summary>
    /// Lasts until demSkil3 passes 5 seconds and zeroes jumpHigh meanwhile; the trigger and
    /// collision handlers ignore hits while it is set.
    /// </summary>
    public bool sk3;
    public float demSkil1;
    public float demSkil3;

    /// <summary>
    /// Start delay clock that climbs from 0 and stops counting once it reaches 3. Movve runs only
    /// after it passes 3, so the enemy stands still for about three seconds after Start.
    /// </summary>
    public float demm;

    public Transform stat, endd,attt;  //stat là diem không có vat cản,end diem có vat cản
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    public float t1, t2, t3;  //thời gian chạy skill
    /// <summary>
    /// A skill's roll fires only when its clock has reached the matching max. For example, with
    /// max1 = 4, roll 20 cannot start skill 1 until four seconds after it last fired.
    /// </summary>
    public float max1, max2, max3;

    /// <summary>
    /// Set by any hit and kept true while either hurt1 or hurt2 is still running; it blocks Movve,
    /// attacks, sight updates, Skill2 and Skill3.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 are the lengths in seconds of the hurt1 and hurt2 windows, timed by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    /// <summary>
    /// Not reset when a new hit arrives during a running window, so a second hit does not lengthen
    /// the window.
    /// </summary>
    float ht1;
    float ht2;

    /// <summary>
    /// Set on some hits and sent to the Animator. It is cleared when the hurt window that ends
    /// leaves no other window running.
    /// </summary>
    public bool die;

    /// <summary>
    /// Set once HealthEne.Mau is 0 or below and never cleared in this class; it stops Movve and
    /// Attackk.
    /// </summary>
    public bool chet;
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
        // The target is found by tag once; Update reads plaa's position every frame to choose the
        // facing.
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

        // These clocks run in every state, including during skills and hurt windows, so cooldowns
        // keep elapsing.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Runs before the rest of Update, so the Animator gets the flags as they stood after the
        // previous frame and any physics callbacks since.
        Animm();

        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Random movement is blocked while skill 1 or 3 runs, while hurt, during the start delay
        // and after death; facing and hurt timers still run below.
        if (!sk1)
        {
            if (!sk3)
            {
                if (!hurt)
                {
                    if (demm > 3)
                    {

                        if (!chet)
                        {

                            Movve();

                        }

                    }
                }
            }
        }

         
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new coroutine starts every frame and each one flips the scale half a second later.
        // Facing therefore follows the player with a 0.5 s lag, and many coroutines are pending at
        // once.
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

        // Sight rays are frozen while hurt, so sightAtt keeps its last value; no attack runs while
        // hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // sightAtt triggers Attackk below; within this class, sight is only stored.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
         

       


        // Attackk runs every frame the line hits, keeping x velocity at a quarter of speed. The
        // else branch clears att so Movve can act again.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false ;
        }

        // demSkil1 counts only while sk1 holds and is zeroed otherwise, so each cast lasts just
        // over one second.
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
            demSkil1 = 0f;
        }

        // jumpHigh is rewritten every frame (0 during skill 3, 12 otherwise), so any Inspector
        // value is replaced on the first Update.
        if (sk3)
        {

            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 5)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            demSkil3 = 0f;
        }

        // Each frame while hurt1 holds, Mau falls by deltaTime, TruMau is called once and skill 3
        // is cancelled. At 60 fps with hu1 = 0.5, about 31 frames pass before ht1 exceeds 0.5, so
        // Mau drops by about 0.5.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            sk3 = false;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt and die survive the end of this window only if hurt2 is still running. For
                // example, with both set, hurt stays true here and turns false when hurt2 ends.
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        if (hurt2)
        {
            // Double rate: with hu2 = 1, Mau drops by about 2 over the window.
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruNhiuMau();
            sk3 = false;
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
    /// The scale magnitude of 2.4 keeps the sprite's size while its sign sets the facing.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.4f, 2.4f, 1f);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.4f, 2.4f, 1f);
    }

    /// <summary>
    /// The speed parameter is the absolute horizontal velocity, so walking left or right drives the
    /// same value.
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
    /// Rolls 1 to 149 (the int Random.Range excludes its maximum). Rolls 1 to 10 walk in the facing
    /// direction, 11 to 14 stop when grounded, 20, 30 and 40 try skills 1 to 3, and 80 jumps. Any
    /// other roll leaves velocity as it is, so a walk continues until a stop roll. At 60 fps, a
    /// single value comes up about every 149 frames, near 2.5 seconds.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 150);

        if (!hurt)
        {
            if (!att)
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

                if (roll > 10)
                {
                    if (roll < 15)
                    {
                        if (ground)
                        {
                            mybody.velocity = new Vector2(0, mybody.velocity.y);
                        }

                    }
                }


                if (roll == 80)
                {
                    Jumpp();
                }

                if (roll == 20)
                {
                    // The x velocity is zeroed even if Skill1 then refuses because the enemy is
                    // airborne. In that case t1 is not reset, so a later roll of 20 can retry.
                    if (t1 >= max1)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill1();
                    }
                }

                if (roll == 30)
                {
                    // Skill 2 neither stops the enemy nor sets a state flag, so movement continues
                    // while it is cast.
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
                }

                if (roll == 40)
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
    /// On ground, both branches run and doubleJump becomes true. In the air with doubleJump false,
    /// for example after walking off a ledge, the second branch gives one jump; after that, nothing
    /// happens until ground clears doubleJump.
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
    /// Vertical velocity is kept; with speed = 8, the push is 2 units per second in the facing
    /// direction.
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
    /// Only sets the flag and resets t1, so the cast shows through the Animator's skil1 parameter.
    /// </summary>
    public void Skill1()
    {

        if (ground)
        {
            if (!sk3)
            {

                t1 = 0f;
                sk1 = true;
            }
        }
    }

    public void Skill2()
    {

        if (ground)
        {
            if (!hurt)
            {

                t2 = 0f;
                // The prefab appears at the ground-check point cek.
                Instantiate(skil2, cek.transform.position, Quaternion.identity);
            }
        }

    }

    public void Skill3()
    {
        if (ground)
        {
            if (!hurt)
            {

                t3 = 0f;
                sk3 = true;
                StartCoroutine(Skill3Effect());

            }
        }
    }

    /// <summary>
    /// Spawns skil3 at ban nine times: first after 0.3 s, then every 0.5 s, so the last appears at
    /// 0.3 + 8 × 0.5 = 4.3 s, inside the 5 s sk3 window. hurt is checked only on entry, and later
    /// changes do not stop the spawns.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        if (!hurt)
        {
            yield return new WaitForSeconds(0.3F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5F);
            Instantiate(skil3, ban.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// danh and bay start the hurt1 window, while cau and box start hurt2; each branch is skipped
    /// while sk3 holds. Knockback pushes away from the collider: if this enemy is to its right, x
    /// is positive.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if(col.tag == "danh" && !sk3)
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            
            // The roll gives 1 to 8, so one hit in eight sets die and launches the enemy at (±10,
            // jumpHigh), where jumpHigh is 12 because sk3 is off. Other hits slide it at ±5 with
            // vertical velocity zeroed.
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
                    mybody.velocity = new Vector2(5, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0f);
                }

            }
        } 
        
        if(col.tag == "cau" && !sk3)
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
                    mybody.velocity = new Vector2(5, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0f);
                }

            }
        }

        // box sets die without a roll and applies no knockback.
        if(col.tag == "box")
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }

        // bay always sets die and always launches the enemy.
        if (col.tag == "bay")
        {
            if (!sk3)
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



    }
    /// <summary>
    /// Re-arms hurt2 and die on every physics step of overlap. After hu2 ends, the window restarts
    /// on the next step, so hurt stays on and Mau keeps draining while the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {


        if (col.tag == "box")
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }
        
    }

    /// <summary>
    /// Gives the same reaction to cau as the trigger handler, but for solid contacts.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau")
        {
            if (!sk3)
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
                        mybody.velocity = new Vector2(5, 0f);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5, 0f);
                    }

                }
            }
        }
    }
}
