/*
 * Runs a randomly acting 2D character that faces the object tagged "pla". Each Update does several
 * things in order. It advances the start-up delay demm and the skill clocks t1 to t3, and sends
 * state flags to the Animator. It lets Movve roll an action once demm passes 3 and the character
 * is not hurt, dead or in skill 2 or 3. Then it refreshes ground, facing and the sight rays.
 * Skills set sk1 to sk3, which Update times out. Hits arriving through trigger and collision
 * callbacks set hurt1 or hurt2, whose drains on Mau end by clearing hurt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakashiiEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found in Start by the tag "pla". Its x position sets this object's facing each frame, and
    /// bien spawns Kamu at it and teleports to it.
    /// </summary>
    public GameObject plaa;
    bool R, L;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Recomputed in Update from a 0.1-radius circle at cek against the las layers. Movve, Jumpp
    /// and the skills read the previous frame's value because they run before that check.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool  sk1;
    public float demSkil1;

    public bool  sk2;
    public float demSkil2;

    public bool  sk3;
    public float demSkil3;

    public GameObject mat;
    public GameObject sett;
    public GameObject Kamu;
    /// <summary>
    /// Start-up delay in seconds. Update counts it up until it reaches 3, and Movve runs only once
    /// it is above 3, so the character takes no random actions for its first three seconds.
    /// </summary>
    public float demm;

    public Transform stat; 
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Seconds since skill 1, 2 and 3 last started. Each Skill method zeroes its own clock, and
    /// Movve offers a skill only once its clock reaches max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;
    
    /// <summary>
    /// Set by every hit handler and cleared only when whichever of the hurt1 or hurt2 timers ends
    /// last finishes. While true, Movve, Attackk and new skill starts are blocked.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Lengths in seconds of the hurt1 and hurt2 drains; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// die is set by knockback hits and sent to the Animator. chet is set once HealthEne.Mau is 0
    /// or below and is not cleared anywhere in this class, which stops Movve and attacks.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Starts at mauMax and falls by 1 per second during hurt1 and by 2 per second during hurt2, so
    /// it falls 3 per second with both active.
    /// </summary>
    public float Mau;
    public float mauMax;


    // Start is called before the first frame update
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

    // Update is called once per frame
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

        // Only the low side is tested, so chet latches once HealthEne.Mau is 0 or below.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }


        if (!hurt && demm >3 && !chet &&!sk3 &&!sk2)
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A coroutine is started every frame and each one applies its flip 0.5 s later, so facing
        // trails the target's side by half a second. Horizontal pushes in Movve, Attackk and
        // Skill1Effect use the sign of localScale.x.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
   
        // Landing re-arms the extra jump that Jumpp spends.
        if (ground)
        {
            doubleJump = false;
        }

        // While hurt, sight and sightAtt keep their last values; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // The ray ends at attt, as the debug line drawn above it does.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs on each frame the attack ray hits something in mas; otherwise att is
        // cleared, though the sk3 block below sets it true again for the skill's length.
        if (sightAtt && !sk3 && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Skill 1 lasts 2.5 s from the frame after Skill1 set sk1. While sk1 is off, the counter
        // is held at 0 so the next use starts fresh.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // While sk2 is on, jumpHigh is 0, so jumps and hit knockbacks get no upward speed. Outside
        // it, jumpHigh is rewritten to 12 every frame, overriding any inspector value. Skill 2
        // ends after 1.2 s.
        if (sk2)
        {
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.2f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            demSkil2 = 0;
        }

        // Skill 3 pins horizontal velocity and speed to 0 and keeps att on for 3 s, then hides
        // mat, which bien showed. Outside it, speed is reset to 10 every frame, so Movve walks at
        // 10 and Attackk creeps at 2.5.
        if(sk3)
        {
            mybody.velocity = new Vector2(0,mybody.velocity.y);
            speed = 0;
            att = true;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 3)
            {
                att = false;
                mat.SetActive(false);
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            speed = 10;
            demSkil3 = 0;
        }

        // Drains Mau by 1 per second for hu1 seconds; for example, hu1 = 0.5 takes off about 0.5.
        // When it ends, hurt and die stay set only if hurt2 is still running.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Works like the hurt1 block at 2 per second for hu2 seconds, and hands hurt and die back
        // to hurt1 when it ends.
        if(hurt2)
        {
            Mau -= 2*Time.deltaTime;
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Applied after a 0.5 s wait; the negative x scale mirrors the sprite so forward pushes go
    /// toward negative x.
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

    /// <summary>
    /// Called at the start of Update, so ground and the flags sent here are the values left by the
    /// previous frame; speed is the absolute horizontal velocity.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground",ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil3",sk3);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("chet",chet);

        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// One roll in 1..99 per frame selects the action. The ranges 1–10 move, 11–14 stop, 80 jump,
    /// 70 skill 3, 21–29 skill 1 and 31–49 skill 2, so most rolls do nothing.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1,100);
        // Walking, stopping, jumping and skill 3 need the character not hurt and not attacking.
        // Skills 1 and 2 are tested outside this gate, and their own methods check hurt.
        if(!hurt &&  !att)
        {
            if(roll >= 1 && roll <= 10)
            {
                // Direction comes from the facing sign, so the walk heads toward the side the
                // target was on half a second ago.
                if(transform.localScale.x >0)
                {
                    mybody.velocity = new Vector2(speed,mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed,mybody.velocity.y);
                }
            }

            // A stop roll is ignored in the air, so horizontal speed is kept through jumps.
            if(roll >10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0,mybody.velocity.y);
            }

            if(roll == 80)
            {
                Jumpp();
            }

            // Velocity is zeroed even if Skill3 then refuses because the character is airborne or
            // another skill is running.
            if(roll == 70 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0,mybody.velocity.y);
                Skill3();
            }
        }

        // Horizontal speed is zeroed before Skill1 rechecks ground, hurt and the other skills.
        if(roll >20 && roll< 30 && !sk2 && t1 >= max1)
        {
            mybody.velocity = new Vector2(0,mybody.velocity.y);
            Skill1();
        }

        // Horizontal speed is left as it is for skill 2, unlike skills 1 and 3.
        if(roll > 30 && roll < 50 && t2 >= max2)
        {
            
            Skill2();
        }

        
    }
    

    /// <summary>
    /// A grounded call runs both branches, setting upward speed and spending doubleJump. A later
    /// airborne call jumps again only if doubleJump was cleared, which Update does while the ground
    /// check still overlaps. Skill 3 blocks both branches.
    /// </summary>
    public void Jumpp()
    {
        if(ground &&!sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
        }

        if(!doubleJump && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump = true;
        }

    }

    /// <summary>
    /// Moves forward at a quarter of speed while attacking: 2.5 units/s with speed 10.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x >0)
        {
            mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
        }

    }

    /// <summary>
    /// Needs ground and no hurt or other skill. Restarting t1 here begins the max1 cooldown, and
    /// the dash comes from Skill1Effect 0.3 s later.
    /// </summary>
    public void Skill1()
    {
        if(ground && !hurt && !sk2 &&!sk3)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }

    }
    /// <summary>
    /// The facing sign is read after the wait, so a flip during those 0.3 s changes the dash
    /// direction.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if(transform.localScale.x >0)
        {
            mybody.velocity = new Vector2(speed,mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed,mybody.velocity.y);
        }
    }

    /// <summary>
    /// Only fires the skil2 Animator trigger and sets sk2; Update ends the skill after 1.2 s and
    /// holds jumpHigh at 0 meanwhile.
    /// </summary>
    public void Skill2()
    {
        if(ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            myanim.SetTrigger("skil2");
        }
    }

    /// <summary>
    /// sk3 is not set here but by bien 0.6 s later, after the teleport; until then Movve keeps
    /// running.
    /// </summary>
    public void Skill3()
    {
        if(ground && !sk2 && !sk1 && !hurt && !die)
        {
            t3 = 0;
           StartCoroutine(bien());
           mybody.velocity = new Vector2(0,mybody.velocity.y);
        }
    }

    /// <summary>
    /// Timeline from the start: mat is shown and Kamu is spawned at the target at 0 s, the teleport
    /// happens at 0.5 s, and sk3 turns on at 0.6 s. Four sett copies then appear at the target's x,
    /// y 11, z -1, at 0.7, 0.8, 0.9 and 1.0 s. The target position is read again at each step.
    /// </summary>
    IEnumerator bien()
    {
        mat.SetActive(true);
        Instantiate(Kamu,plaa.transform.position,Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        mybody.velocity = new Vector2(0,mybody.velocity.y);
        // A MoveTowards step of 1000 places the character at the target's x and y 1 in one step
        // unless the gap exceeds 1000 units; z is kept.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,1, transform.position.z), 1000);
        yield return new WaitForSeconds(0.1f);
        sk3 = true;
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);

        
    }

    /// <summary>
    /// Every hit tag is ignored while sk3 is on. "danh" plays the AudioSource and starts the
    /// 1-per-second hurt1 drain.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "danh" && !sk3)
        {
            if(!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // Random.Range(1,9) gives 1 to 8, so 1 hit in 8 sets die and launches the character
            // away from the collider at 10 horizontally and jumpHigh vertically.
            int roll = Random.Range(1,9);
            if(roll == 1)
            {
               if(!sk3)
               {
                   die =true;
               }
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
            }

            else
            {
                // Other hits push the character 5 units/s away from the collider and zero its
                // vertical speed.
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5,0);
                }
            }
        }

        // "cau" uses the same roll and knockback but starts the 2-per-second hurt2 drain.
        if(col.tag == "cau" && !sk3)
        {
            if(!sk3)
            {
                hurt = true;
                hurt2 =true;
            }
            int roll = Random.Range(1,9);
            if(roll == 1)
            {
                if(!sk3)
                {
                    die =true;
                }
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5,0);
                }
            }
        }

        // A "box" overlap sets hurt2 and die with no roll and no knockback.
        if(col.tag == "box"&& !sk3)
        {
            hurt = true;
            hurt2 =true;
            {
                die =true;
            }
        }

        // A "bay" hit always sets die and launches the character away, with the slower hurt1
        // drain.
        if(col.tag == "bay" && !sk3)
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10,jumpHigh);
            }

        }
    }

    /// <summary>
    /// Re-asserted on every physics step inside a "box" trigger, so hurt2 and die are set again on
    /// the next step after the hu2 timer ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if(col.tag == "box"&& !sk3)
        {
            hurt = true;
            hurt2 =true;
            {
                die =true;
            }
        }
    }

    /// <summary>
    /// Solid colliders tagged "cau" repeat the "cau" trigger's hurt2 and 1-in-8 launch.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col) {
        if(col.gameObject.tag == "cau" && !sk3)
        {
            hurt = true;
            hurt2 =true;
            int roll = Random.Range(1,9);
            if(roll == 1)
            {
                die =true;
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5,0);
                }
            }
        }
    }

}
