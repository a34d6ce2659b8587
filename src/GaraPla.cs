/*
 * A computer-controlled 2D fighter whose rival is the object tagged "ene". Its health checks go
 * through HealthPla. Update counts the timers, feeds the Animator, and calls Movve for random
 * walking, stopping, jumping and skills once 3 seconds have passed, while it is unhurt and alive.
 * Two linecasts gate skills 1 and 2 and the lunge in Attackk. Hits tagged "danh1", "cau1", "box1"
 * and "bay1" set light or heavy hurt, die and knockback, and Update drains Mau for hu1 or hu2
 * seconds before clearing them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GaraPla : MonoBehaviour
{
    Rigidbody2D mybody;
    /// <summary>
    /// Start replaces plaa with the object tagged "ene", which must exist then because Update reads
    /// its position every frame.
    /// </summary>
    Animator myanim; public GameObject plaa;
    bool R; bool L;
    /// <summary>
    /// Update rewrites speed and jumpHigh every frame to 10 and 10, or to 3 and 0 while sk3 is set,
    /// so Inspector values are replaced.
    /// </summary>
    public float speed;
    public float jumpHigh;

    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform cek1;
    public GameObject skil1;
    public Transform cek2;
    public GameObject skil2;
    /// <summary>
    /// sk3 lasts until demSkil3 goes past 10 seconds. Skill3 starts it, and Update times and ends
    /// it.
    /// </summary>
    public bool sk3;
    public float demSkil3;
    public GameObject Giaapp;


    /// <summary>
    /// stat to endd decides sight and stat to attt decides sightAtt. Only layers in mas count.
    /// </summary>
    public Transform stat; public Transform endd; public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas; public float demm;



    /// <summary>
    /// Each t grows every frame and is zeroed when its skill fires. The skill is ready when its t
    /// is at least its max.
    /// </summary>
    public float t1; public float t2; public float t3;
    public float max1; public float max2; public float max3;






    /// <summary>
    /// hurt1 is a light hit timed by ht1 against hu1, and hurt2 a heavy hit timed by ht2 against
    /// hu2.
    /// </summary>
    public bool hurt; public bool hurt1; public bool hurt2;
    public float hu1; public float hu2;

    float ht1; float ht2;




    //DIE
    public bool die; public bool chet;

    /// <summary>
    /// Mau is set to mauMax in Start and drained while hurt, but chet reads HealthPla.Mau instead.
    /// </summary>
    public float Mau;
    public float mauMax;



    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0; t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        // demm caps its growth at 3, so Movve, gated on demm above 3, waits about 3 seconds after
        // Start.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        // Animm runs before this frame's updates below, so the Animator shows last frame's flags.
        Animm();
        // chet is never cleared in this class, so once HealthPla.Mau reaches 0, movement and
        // attacks stop for good.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if(hurt == false && demm > 3 && chet == false)
        {
            Movve();
        }
        
        
        // ground is recomputed after Movve, so this frame's Movve and Jumpp use the previous
        // value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Each frame queues a coroutine that sets the scale 0.5 seconds later, so turning lags the
        // rival by half a second. An equal x turns right. The sign of localScale.x is the facing
        // used by Movve and Attackk.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
            
        }
        else
        {
            StartCoroutine(TurnRight());
        }

        if (ground == true)
        {
            doubleJump = false;
        }
        // Sight is frozen while hurt; no attack runs while hurt or dead.
        if(hurt == false)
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
            // With roll 1 to 9, Giaapp plays "attack" on about one frame in nine during sk3.
            int roll = Random.Range(1, 10);
            if(roll == 3)
            {
                Giaapp.GetComponent<Animator>().Play("attack");
            }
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
            jumpHigh = 10;
            speed = 10;
            demSkil3 = 0;
        }

        // Light hit: Mau falls 1 per second and HealthPla.TruMau is called every frame until ht1
        // passes hu1. At that point hurt and die carry on only if hurt2 is still set.
        if(hurt1 == true)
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
        // A heavy hit costs 2 per second for hu2 seconds. The shared hurt flag holds until both
        // timers have ended.
        if (hurt2 == true)
        {
            Mau -= 2 * Time.deltaTime;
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



    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-2.8f, 3.2f, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(2.8f, 3.2f, 1);
    }
    

    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
    }

    /// <summary>
    /// Called only when the fighter is not hurt, not dead and past the start delay, so the inner
    /// hurt check always passes here.
    /// </summary>
    void Movve()
    {
        
        // roll is 1 to 99, one roll per frame. Walk takes 10 values, stop takes 4, jump, skill 1,
        // skill 2 and skill 3 take 1 each, and Giaapp attack takes 9 (51 to 59).
        int roll = Random.Range(1,100); 
        if (hurt == false && att == false)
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

            // The stop needs ground, so in the air rolls 11 to 14 do nothing.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }


            if (roll == 20 && sight == true && t1 >= max1)
            {
                // Velocity is zeroed first so the fighter stands still as skil1 spawns.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll == 30 && sight == true && t2 >= max2)
            {
                // Skill2 also needs ground, so roll 30 in the air does nothing and t2 is not
                // reset.
                Skill2();
            }

            if (roll == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        } 

        
        if (roll > 50 && roll < 60 && sk3 == true)
        {
            Giaapp.GetComponent<Animator>().Play("attack");
        }
        


    }

    /// <summary>
    /// Both branches may run in one call with the same upward velocity. Update clears doubleJump
    /// while grounded, which allows one jump in the air until the next landing. While sk3 is set,
    /// no jump happens.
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
    /// Lunges at speed / 4 in the facing direction: 2.5 normally, 0.75 during sk3. att also blocks
    /// Movve's movement branch.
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


    public void Skill1()
    {
        if(hurt == false)
        {
            t1 = 0;
            // skil1 appears at cek1 with no rotation. No facing is passed to it here.
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        }
        
    }


    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        }
    }


    /// <summary>
    /// Starts sk3 and resets its cooldown only on the ground. In the air, roll 40 still zeroes the
    /// velocity in Movve but t3 keeps its value.
    /// </summary>
    public void Skill3()
    {
        if(ground == true)
        {
            sk3 = true;
            t3 = 0;
        }
        
    }




    //2 Va Cham

    void OnTriggerEnter2D(Collider2D col)
    {
        // Tag "danh1" is a light hit with a sound unless sk3 is set, so an AudioSource is
        // required.
        if(col.tag == "danh1")
        {
            
            if (sk3 == false)
            {
                GetComponent<AudioSource>().Play();
                hurt = true; hurt1 = true;
            }
            // A 1 in 8 chance (roll is 1 to 8) of a big knockback of 10 with lift of jumpHigh / 3;
            // otherwise a flat push of 5 away from the hitter.
            int roll = Random.Range(1, 9);
            if( roll == 1)
            {
                
                if(sk3 == false)
                {
                    die = true;
                }
                
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh / 3);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh / 3);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }
            
        }



        // Tag "cau1" is a heavy hit with the same 1-in-8 knockback and die roll, and no sound.
        if (col.tag == "cau1")
        {
           
            if (sk3 == false)
            {
                hurt = true; hurt2 = true;
            }
                


            int roll = Random.Range(1, 9);
            if(roll == 1)
            {
                if (sk3 == false)
                {
                    die = true;
                }
                    
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh / 3);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh / 3);
                }
            }
            else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }
        }

        // Tag "box1" marks a heavy hit and die at once, with no knockback, unless sk3 is set.
        if (col.tag == "box1")
        {
            
            if (sk3 == false)
            {
                hurt = true; hurt2 = true;
                die = true;
            }
        }


        // Tag "bay1" does not check sk3. It always marks a light hit and die and gives the big
        // knockback.
        if(col.tag == "bay1")
        {
            hurt = true; hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh / 3);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh / 3);
            }
        }
    }

    /// <summary>
    /// Runs each physics step during overlap with "box1". ht2 is not reset, so when hu2 ends the
    /// next step sets hurt2 again, keeping the heavy drain going.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            
                if (sk3 == false)
                {
                    hurt = true; hurt2 = true;
                    die = true;
                }
                
        }
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        // A solid collision with "cau1" counts only outside sk3, so during sk3 it gives no
        // knockback, unlike the trigger.
        if (col.gameObject.tag == "cau1" && sk3 == false)
        {
            hurt = true; hurt2 = true;



            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh / 3);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh / 3);
                }
            }
            else if (transform.position.x > col.transform.position.x)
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
