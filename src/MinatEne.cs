/*
 * Drives a computer-controlled 2D fighter that faces and fights the object tagged "pla". Each
 * frame, Update advances timers and pushes state to the Animator through Animm. After a
 * three-second start delay, and while neither hurt nor dead, Movve rolls a random action: walk,
 * stop, jump or one of three skills. A linecast toward the attack point triggers Attackk, and each
 * skill flag clears itself after a fixed time. Trigger and collision callbacks read the touching
 * object's tag to set hurt flags, whose timers in Update drain Mau and call HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinatEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Target found by the tag "pla" in Start; facing and the skill-three teleports use its
    /// position.
    /// </summary>
    public GameObject plaa;

    private bool R, L;
    public float speed, jumpHigh;
    /// <summary>
    /// doubleJump is reset to false every frame the ground check at cek overlaps a collider in las.
    /// </summary>
    public bool ground, doubleJump;
    public Transform cek;public LayerMask las;


    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform cek1;
    public GameObject skil1, kho;
    /// <summary>
    /// Skill2 sets sk1 and Skill1 sets sk2; Update clears sk1 after 2.5 s and sk2 after 0.5 s,
    /// while sk3 lasts over 5 s and ends only once both others are clear.
    /// </summary>
    public bool sk1;
    public float demSkil1;
    public bool sk2;
    public float demSkil2;
    public bool sk3;
    public float demSkil3;
    public GameObject chop;
    public GameObject danhhh;
    /// <summary>
    /// Seconds since Start, growing until it reaches 3; Movve runs only once it passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Linecast endpoints: stat to endd sets sight, and stat to attt sets sightAtt, both tested
    /// against layers in mas.
    /// </summary>
    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;
   
    /// <summary>
    /// t1 to t3 count seconds since each skill last fired; a skill can be rolled only once its
    /// clock reaches the matching max1 to max3.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks movement and attacks; hurt1 and hurt2 are damage-over-time states lasting hu1
    /// and hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1 ,hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die drives the knockdown animation and is cleared when the hurt states end; chet turns true
    /// once HealthEne.Mau is zero or below and is never reset here.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// Local health, refilled to mauMax in Start and drained only by the hurt states.
    /// </summary>
    public float Mau, mauMax;

    void Start()
    {
        
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // The target must already carry this tag when Start runs, because Update reads its
        // position every frame.
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
            // Start delay: demm stops growing once it reaches 3.
            if(demm < 3)
        {
            demm += Time.deltaTime;
        }  

        // Cooldown clocks grow without limit; firing a skill resets only its own clock.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        



        // Death is read from HealthEne, not from the local Mau.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs before this frame's ground check and linecasts, so it sees last frame's
        // ground and att.
        if (hurt == false && demm>3 && chet ==false)
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A delayed turn is started every frame, and each coroutine sets localScale 0.5 s later.
        // Facing therefore follows the target's side with half a second of lag, and the sign of
        // localScale.x then picks the direction of walks, attacks and dashes.
        if(transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
        // Landing re-arms the air jump used by Jumpp.
        if (ground == true)
        {
            doubleJump = false;
        }

        // While hurt the sight flags keep their last values; no attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position,endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // att set here keeps Movve idle on the next frame; leaving attack range clears it.
        if(sightAtt == true && hurt == false && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Example: once sk1 is set, demSkil1 passes 2.5 after about 2.5 s of frames and sk1
        // clears; the else branch holds the timer at zero between uses.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2.5)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }


        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > .5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // During skill three, facing is refreshed and att is held true, so Movve stays idle.
        if (sk3 == true)
        {

            if (transform.position.x > plaa.transform.position.x)
            {
                StartCoroutine(TurnLeft());
            }
            else
            {
                StartCoroutine(TurnRight());
            }

            att = true;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 5 && sk1 == false && sk2 == false)
            {
                att = false;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        
        // Light damage over time: Mau loses 1 per second and HealthEne.TruMau is called every
        // frame. Example with hu1 = 0.5: about 0.5 of Mau is lost, then hurt1 ends, and hurt and
        // die stay set only if hurt2 is still running.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // Heavy damage over time drains 2 per second and calls HealthEne.TruNhiuMau; when both
        // states run, whichever ends last clears hurt.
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
    /// Waits 0.5 s, then faces left by making the x scale negative at size 2.5.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(.5f);

        transform.localScale = new Vector3(-2.5f, 2.5f, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(.5f);

        transform.localScale = new Vector3(2.5f, 2.5f, 1);
    }
    /// <summary>
    /// Speed is sent as an absolute value, so motion in either direction counts.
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

    void Movve()
    {
        // Integer Random.Range excludes the maximum, so roll is 1 to 99; each band below is a
        // chance per frame.
        int roll = Random.Range(1, 100);
        // att here still holds the result of the previous frame's linecast.
        if (hurt == false && att == false)
        {
            // Rolls 1 to 10 walk at full speed toward the facing side.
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

            // Rolls 11 to 14 stop horizontal motion, but only on the ground.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            

            // Only roll 80 jumps, about one frame in 99.
            if (roll == 80)
            {
                Jumpp();
            }

            // Rolls 21 to 29 try Skill1 and rolls 31 to 49 try Skill2 once their cooldowns are
            // done. Rolls outside every band leave velocity as it is.
            if(roll > 20 && roll < 30 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (roll > 30 && roll < 50 && t2 >= max2)
            {
                Skill2();
            }
            // Roll 70 stops the body before Skill3, which applies its own checks on ground, skill
            // flags, hurt and die.
            if (roll == 70 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }
    }

   
    /// <summary>
    /// A call on the ground passes both checks and sets doubleJump too, so a second jump in the air
    /// works only if a grounded frame has reset it. Walking off a ledge leaves one air jump.
    /// Nothing jumps during skill three.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (doubleJump == false && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }


    /// <summary>
    /// Holds att and creeps toward the facing side at a quarter of speed; it runs every frame that
    /// the attack linecast hits.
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
    /// Requires ground with no hurt, sk2 or sk3. It resets the t1 cooldown and marks sk2, which
    /// Update clears after 0.5 s.
    /// </summary>
    public void Skill1()
    {
        
        if (ground == true && hurt == false && sk2 == false && sk3 ==false)
        {
            t1 = 0;
            sk2 = true;
            StartCoroutine(Skill1Effect());
        }


    }
    /// <summary>
    /// Spawns kho at the body, then skil1 at the ground-check point 0.2 s later; neither instance
    /// is kept here.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        Instantiate(kho, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        Instantiate(skil1, cek.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Checks only ground and hurt, so it can start during the other skills; the sk1 it sets lasts
    /// 2.5 s.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false )
        {
            t2 = 0;
            sk1 = true;
            StartCoroutine(Skill2Effect());

        }
    }

    
    /// <summary>
    /// After 0.3 s it dashes at full speed toward the facing side; a later Movve or Attackk can
    /// overwrite that velocity.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
    }


    /// <summary>
    /// Plays attack1 directly and starts bien; while sk3 is set, every damage callback below does
    /// nothing.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && sk2 == false && sk1==false && hurt == false && die == false)
        {
            t3 = 0;
            sk3 = true;
            myanim.Play("attack1");
            StartCoroutine(bien());
        }
    }
    /// <summary>
    /// Five strikes 0.3 s apart, each playing chop's sound and moving onto the target. MoveTowards
    /// with a step of 1000 lands exactly on the target unless it is more than 1000 units away, and
    /// this object's own z is kept. Gravity is off meanwhile, so the body hangs where it lands.
    /// </summary>
    IEnumerator bien()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        danhhh.SetActive(true);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        // After about 1.5 s, danhhh is hidden, gravity returns to 3, and the body is placed one
        // unit above the target; the skil3 animation flag is cleared 2 s later.
        danhhh.SetActive(false);
        GetComponent<Rigidbody2D>().gravityScale = 3;
        myanim.SetBool("skil3", true);
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y+1, transform.position.z), 1000);
        yield return new WaitForSeconds(2f);
        myanim.SetBool("skil3", false);
    }


    /// <summary>
    /// "danh" starts hurt1 with a sound and "cau" starts hurt2; both then roll for a knockdown or a
    /// push.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh" && sk3 == false)
        {
            if (sk3 == false)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // roll is 1 to 8, so a knockdown with a jump happens 1 time in 8; otherwise a small
            // push away.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (sk3 == false)
                {
                    die = true;
                }
                // The side is taken from the collider's x, so the launch always carries the body
                // away from what hit it.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                // The push also zeroes vertical velocity.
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

        if (col.tag == "cau" && sk3 == false)
        {
            
            if (sk3 == false)
            {
                hurt = true;
                hurt2 = true;
            }
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (sk3 == false)
                {
                    die = true;
                }
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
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

        // "box" gives heavy damage and a knockdown with no push.
        if (col.tag == "box" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay" gives light damage with a knockdown and a full launch every time.
        if (col.tag == "bay" && sk3 == false)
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
    /// <summary>
    /// Sets the box flags again on each physics step of contact, so they return soon after Update's
    /// timer clears them.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    /// <summary>
    /// A solid body tagged "cau" has the same effect as the "cau" trigger, including the
    /// one-in-eight knockdown roll.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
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
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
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
