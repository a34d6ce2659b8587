/*
 * Runs a computer-controlled fighter that faces and fights the object tagged "pla". Each frame,
 * Update advances its timers and pushes state to the Animator through Animm. Once the three-second
 * start delay is over, Movve picks a random action. Update then turns the fighter toward the
 * opponent, probes the ground and two sight lines, and attacks when the short line hits the mask.
 * Skills run on flags (sk1, sk3) that Update times out, and on coroutines that spawn prefabs.
 * Physics callbacks open hurt1 or hurt2 depending on the tag of what touched the fighter, and
 * Update drains Mau and calls HealthEne for as long as each window lasts.
 */
using System;
using System.Collections;
using UnityEngine;

public class zaBuEne : MonoBehaviour
{
    /// <summary>
    /// Cached in Start. Movve, Attackk, Jumpp and the hit handlers all steer the fighter by writing
    /// this body's velocity directly.
    /// </summary>
    private Rigidbody2D mybody;
    /// <summary>
    /// Receives the state flags and the horizontal speed every frame through Animm.
    /// </summary>
    private Animator myanim;
    /// <summary>
    /// Prefab spawned at the fixed world point (0, -4.6, 0.6): once by Skill1 and twice by
    /// Skill3Effect.
    /// </summary>
    public GameObject song;
    /// <summary>
    /// Opponent found by tag in Start. Its x position decides which way this fighter turns.
    /// </summary>
    public GameObject plaa;
    bool R, L;
    /// <summary>
    /// Set to true whenever skill 1 or skill 3 runs out; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool activee;

    /// <summary>
    /// Walk speed. An attack lunges at a quarter of it, and a normal hit knocks the fighter back at
    /// half of it.
    /// </summary>
    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Written each frame by the overlap test at cek. That test runs after Movve, so Movve and
    /// Skill1 to Skill3 see the previous frame's value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared on every grounded frame. Jumpp sets it, so only one more jump can start before
    /// landing.
    /// </summary>
    public bool doubleJump;

    public Transform cek;
    public LayerMask las;

    /// <summary>
    /// True on each frame the attack line hits. Movve runs before that check, so it reads the
    /// previous frame's value.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public GameObject skil2;
    public GameObject skil3;

    /// <summary>
    /// Skill 1 in progress. While true, it blocks Movve until demSkil1 passes one second.
    /// </summary>
    public bool sk1;
    public bool sk3;
    /// <summary>
    /// Seconds the current skill 1 or skill 3 has been active; each is held at zero while its flag
    /// is off.
    /// </summary>
    public float demSkil1, demSkil3;
    /// <summary>
    /// Start delay. It counts up to just past 3, and Movve stays off until it exceeds 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// stat is the start of both sight lines. endd ends the long line and attt ends the attack
    /// line.
    /// </summary>
    public Transform stat, endd,attt;
    public bool sight,sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Cooldown clocks for skills 1 to 3, reset when the skill fires. A skill may fire only once
    /// its clock reaches the matching max value.
    /// </summary>
    public float t1,t2,t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt is the combined flag. hurt1 and hurt2 are the light and heavy hit windows, lasting hu1
    /// and hu2 seconds.
    /// </summary>
    public bool hurt, hurt1,hurt2;
    public float hu1, hu2;
    /// <summary>
    /// Elapsed time in each window. A repeated hit does not reset it, so a second hit during a
    /// window does not lengthen that window.
    /// </summary>
    float ht1, ht2;

    /// <summary>
    /// Knockdown animation flag. When a window ends, it survives only if the other window is still
    /// open.
    /// </summary>
    public bool die;
    /// <summary>
    /// Set once HealthEne.Mau is zero or below, and never cleared here. It stops Movve and attacks.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Drained by the hurt windows: 1 per second during hurt1 and 2 per second during hurt2. chet
    /// does not read this field.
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
        // Requires an object tagged pla in the scene, because Update reads plaa's position every
        // frame.
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
       
    }

    // Update is called once per frame
    void Update()
    {
        // Stops adding once past 3, so the delay clock cannot grow without bound.
        if(demm<3)
        {
           demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();
        if(HealthEne.Mau<=0)
        {
            chet = true;
        }
        // Movve runs only when no skill flag is set, the fighter is not hurt, the delay is over
        // and it is not defeated.
        if(!sk1&&!sk3&&!hurt&&demm>3&&!chet) Movve();
        ground=Physics2D.OverlapCircle(cek.transform.position,0.1f,las);
    
        // A new turn coroutine starts every frame, so the facing applied is the side the opponent
        // was on half a second earlier.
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

       
        // While hurt, sight and sightAtt keep their last values; no attack runs while hurt or dead.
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
            // Skill 3 lasts just over three seconds. The Skill3Effect coroutine is not stopped when sk3
            // ends or is cancelled by a hit, so its spawns continue.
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

        if(hurt1)
        {
            // Light-hit drain. For example, with hu1 = 0.5 the window removes about 0.5 from Mau
            // over about half a second, and it cancels sk3 on every frame.
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            sk3 = false;
            ht1 = ht1 + Time.deltaTime;
            if(ht1>hu1)
            {
                // When the light window ends while hurt2 is still on, hurt stays true and die is
                // kept. With hurt2 off, both become false.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        if(hurt2)
        {
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruNhiuMau();
            sk3 = false;
            ht2 = ht2 + Time.deltaTime;
            // Both hurt timers clear die and hurt when they expire, once the other timer has ended
            // too.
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
    /// Waits half a second, then mirrors the sprite at scale 3. Movve and Attackk read the facing
    /// from the sign of localScale.x.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3, 3,1);
            
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3, 3, 1);

    }


    /// <summary>
    /// Maps sk1 and sk3 to the parameters skil1 and skil3; the other flags keep their names. It
    /// runs before this frame's updates, so it shows last frame's state.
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
    /// Random.Range with int bounds returns 1 to 149. Rolls 1 to 10 walk forward (about 7%), 11 to
    /// 14 stop if grounded, and 20, 30, 40 and 80 each pick a skill or a jump (about 0.7% each).
    /// Every other roll does nothing.
    /// </summary>
    void Movve()
    {
        // Qualified with UnityEngine because the using System directive also brings System.Random
        // into scope, and the bare name would be ambiguous.
        int roll = UnityEngine.Random.Range(1, 150);

        if (!hurt&&!att)
        {
            if (roll>=1&&roll<=10)
            {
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

            // Horizontal motion is stopped first, so skill 1 fires standing. Skill1 itself checks
            // ground and hurt again.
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
    /// On the ground, both blocks set the same upward speed, so one call gives one jump and marks
    /// doubleJump. In the air, a call works only while doubleJump is still false.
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
    /// Lunges at a quarter of speed in the facing direction and keeps the vertical speed. For
    /// example, speed 8 gives 2 units per second.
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
    /// Needs ground and no hurt. Resetting t1 starts the cooldown, and sk1 pauses Movve for just
    /// over one second.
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
    /// Sets no flag, so Movve keeps running while the coroutine spawns.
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
    /// Lunges once and drops skil2 at the current position. Half a second later it drops a second
    /// skil2 wherever the fighter then stands.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        Attackk();        
        Instantiate(skil2, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.5f);
        Instantiate(skil2, transform.position, Quaternion.identity);
        
    }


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
    /// Spawns song twice, 0.3 s apart, then ten skil3 prefabs at the current position, one every
    /// 0.3 s from 0.3 s to 3.0 s.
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
    /// Each tag gives a different hit: danh is a light hit with sound, cau a heavy one, box a heavy
    /// knockdown, and bay a light knockdown with a fixed launch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {            
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) returns 1 to 8, so one hit in eight also knocks the fighter down with a
            // jump away from the attacker. The other hits push it away at half speed with zero
            // vertical speed.
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Pushed toward positive x when standing to the right of the collider, so the
                // knockback points away from it.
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

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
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

       

        // Opens the heavy window and the knockdown without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;            
        }

        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                // A fixed horizontal launch of 10, independent of speed.
                mybody.velocity = new Vector2(10, jumpHigh);

            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }

        }
    }

    /// <summary>
    /// Reasserted on every physics step while overlapping, so hurt2 reopens right after it expires
    /// and the fighter stays hurt inside the box.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;            
        }
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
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
    /// Rolls again on each physics step of contact, so a long contact gets the one-in-eight
    /// knockdown many times over.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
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
