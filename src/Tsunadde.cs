/*
 * Runs a 2D fighter driven by public calls such as MoveR, Move0, Jumpp, Attackk and Skill1 to
 * Skill3. These calls set flags or velocities. Update then advances the timers, applies held
 * movement and passes the state to the Animator through Animm each frame. A small overlap circle
 * at cek decides ground contact, and that value gates jumps, skills and the air-jump reset. Tagged
 * triggers and collisions start light or heavy hurt windows with knockback, and Update drains
 * health until each window ends. A wall touched in the air sets dinh, which stops held movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Tsunadde : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Held-direction flags. MoveR and MoveL set them, and only Move0 clears both. Update keeps
    /// reapplying speed while either one is set.
    /// </summary>
    private bool R, L;
    /// <summary>
    /// Cleared by Skill2 and set again by Skill2Effect or by the skill1 timer; while false, buttons cannot
    /// move or jump the fighter.
    /// </summary>
    public bool activee;

    /// <summary>
    /// speed is the run velocity. The attack nudge (speed/4), the hit push (speed/2) and the launch
    /// all derive from it. jumpHigh is the vertical velocity for jumps and launches.
    /// </summary>
    public float speed, jumpHigh;

    public bool ground;
    /// <summary>
    /// Set by the air jump and cleared on every frame that ground is true, so one extra jump is
    /// allowed per airborne stretch.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform cek1;

    public GameObject skil2, skil3;
    public bool sk1, sk2;
    /// <summary>
    /// demSkil1 and demSkil2 time the sk1 and sk2 animation windows. t1 to t3 count seconds since
    /// each skill was last used.
    /// </summary>
    public float demSkil1, demSkil2, t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt is the combined state. hurt1 and hurt2 are the light and heavy damage windows, lasting
    /// hu1 and hu2 seconds as timed by ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    /// <summary>
    /// die marks a launch or knockdown hit for the Animator. chet marks defeat.
    /// </summary>
    public bool die, chet;

    public float Mau, mauMax;
    /// <summary>
    /// True while touching a wall in the air. Update blocks held movement while it is set.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;
    }

    // Update is called once per frame
    void Update()
    {
        // These counters grow without bound. Each skill resets only its own counter when it fires.
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        Animm();

        // Death reads the shared HealthPla value, not Mau.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Grounded when any collider on the las layers lies within 0.1 units of cek.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Held direction moves the body only while every lock is off. With a lock on, the last
        // velocity is left to physics.
        if (activee == true && hurt == false && die == false && dinh == false)
        {

            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);

            }
            if (L == true)
            {
                // If both directions are held, this assignment runs second, so left wins.
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
        
            
        if (ground == true)
        {
            doubleJump = false;
        }

        if(att == true)
        {
            // attTimer counts from the moment att became true. Calling Attackk again meanwhile
            // does not reset it, so the window does not extend.
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 0.5f)
            {
                demSkil1 = 0;
                sk1 = false;
                // The end of the 0.5 s skill1 window also sets activee back on, even if Skill2
                // cleared it.
                activee = true;

            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2 flag lasts just over 1 s, longer than the 0.2 s until Skill2Effect spawns the effect.
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if(hurt1 == true)
        {
            // Light window: local Mau falls by 1 per second and HealthPla.TruMau is called every
            // frame until ht1 passes hu1.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                // When one window ends, hurt and die stay on only if the other window is still
                // running. For example, if hurt2 is active when hurt1 ends, hurt stays true and
                // die keeps its value.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }

        }

        if(hurt2 == true)
        {
            // Heavy window: local Mau drains at 2 per second, and HealthPla.TruNhiuMau is called
            // each frame.
            Mau -= 2f*Time.deltaTime;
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
    /// The parameter names written here must match those in the Animator controller.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }




    public void MoveR()
    {
        // Facing is the sign of localScale.x at scale 3.3. Attackk and the skills read that sign
        // for direction.
        transform.localScale = new Vector3(3.3f, 3.3f, 1);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);
        L = true;
    }
    public void Move0()
    {
        R = false;
        L = false;
        // Stops horizontal motion at once but keeps vertical velocity, so a jump or fall
        // continues.
        mybody.velocity = new Vector2(0, mybody.velocity.y);
        
        
    }
    public void Jumpp()
    {
        if (ground == true && activee == true && die == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // Air jump. ground only changes in Update, so within one call this branch and the ground
        // branch above are mutually exclusive.
        if (ground == false && doubleJump == false && activee == true && die == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        // Each call gives a small forward step of speed/4 in the facing direction.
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


    /// <summary>
    /// Only from the ground and not while hurt; the dash starts 0.3 s later in Skill1Effect.
    /// </summary>
    public void Skill1()
    {
        if(ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }
    }
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        // Facing is read after the delay, so turning during the 0.3 s wind-up changes the dash
        // direction.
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
        if (ground == true && hurt == false)
        {
            t2 = 0;
            sk2 = true;
            // Locks moving and jumping until Skill2Effect sets activee again: 0.2 s later, or in
            // the same frame if hurt.
            activee = false;
            
            StartCoroutine(Skill2Effect());
        }
        
    }
    IEnumerator Skill2Effect()
    {
        // hurt is read once, when the coroutine starts. If it is set then, nothing spawns and
        // activee is restored without waiting.
        if (hurt == false)
        {
            yield return new WaitForSeconds(0.2f);
            Instantiate(skil2, cek.transform.position, Quaternion.identity);
        }
        activee = true;
    }
    public void Skill3()
    {
        if(ground == true)
        {
            t3 = 0;
            // Spawns the skil3 prefab at cek1. Unlike Skill1 and Skill2, this is allowed while
            // hurt.
            Instantiate(skil3, cek1.transform.position, Quaternion.identity);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            // Needs an AudioSource on the same object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so roll is 1..8 and a launch happens
            // one hit in eight.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Knockback pushes away from the hitter: if this fighter is to its right, x
                // velocity is positive.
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
                    // Non-launch hits push at speed/2 with zero vertical velocity. For example,
                    // speed 6 gives a push of 3.
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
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
        if (col.tag == "box1")
        {
            // box1 forces the heavy window and die with no knockback. OnTriggerStay2D repeats this
            // every physics step while overlapping.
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
                // bay1 always launches with a horizontal 10 instead of speed.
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
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

        void OnCollisionEnter2D(Collision2D col)
    {
        // A solid cau1 body hits with the same heavy window and 1-in-8 launch roll as the trigger
        // version.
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
    /// A wall contact while grounded clears dinh, so touching floor and wall together unlocks
    /// movement.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh whether or not the fighter is grounded.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
