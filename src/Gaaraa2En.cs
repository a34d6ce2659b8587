/*
 * A computer-controlled 2D fighter that chases and attacks the object tagged "pla". Each frame
 * Update advances its timers and sends its state to the Animator. After a 3-second start delay,
 * and only while it is neither hurt nor dead, Movve rolls a random number to walk, stop, jump or
 * use one of three skills. It faces its rival by flipping localScale.x, and two linecasts on layer
 * mask mas set sight (for skills 1 and 2) and sightAtt (for the lunge in Attackk). Hit callbacks
 * keyed on tags set the hurt flags, die and knockback, and Update then drains Mau for hu1 or hu2
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gaaraa2En : MonoBehaviour
{
    Rigidbody2D mybody;
    /// <summary>
    /// An object tagged "pla" must exist when Start runs: Start replaces plaa with it, and Update
    /// reads its position every frame to choose which way to face.
    /// </summary>
    Animator myanim; public GameObject plaa;
    bool R; bool L;
    /// <summary>
    /// speed and jumpHigh are overwritten every frame by Update: 10 and 10 normally, or 3 and 0
    /// while sk3 is set. Values set in the Inspector do not last past the first frame.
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
    /// sk3 stays set until demSkil3 passes 10 seconds. Skill3 sets it, and Update counts the time
    /// and clears it.
    /// </summary>
    public bool sk3;
    public float demSkil3;
    public GameObject Giaapp;


    /// <summary>
    /// stat to endd gives sight for skills 1 and 2, and stat to attt gives sightAtt for the lunge.
    /// Both lines test only the layers in mas.
    /// </summary>
    public Transform stat; public Transform endd; public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas; public float demm;



    /// <summary>
    /// Skill cooldowns: each t counts up without limit and is zeroed when its skill fires. A skill
    /// is ready once its t reaches its max.
    /// </summary>
    public float t1; public float t2; public float t3;
    public float max1; public float max2; public float max3;






    /// <summary>
    /// hurt1 marks a light hit lasting hu1 seconds and hurt2 a heavy one lasting hu2 seconds. ht1
    /// and ht2 count their elapsed time.
    /// </summary>
    public bool hurt; public bool hurt1; public bool hurt2;
    public float hu1; public float hu2;

    float ht1; float ht2;




    //DIE
    public bool die; public bool chet;

    /// <summary>
    /// Mau starts at mauMax and is drained by the hurt timers, but chet is decided by
    /// HealthEne.Mau, not by this field.
    /// </summary>
    public float Mau;
    public float mauMax;



    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0; t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        // demm stops climbing once it reaches 3, so Movve, which needs demm above 3, starts about
        // 3 seconds after Start.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        // Animm runs before ground, att, sk3 and hurt are updated below, so the Animator gets the
        // previous frame's values.
        Animm();
        // Nothing in this class clears chet, so once it is set, Movve and Attackk never run again.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        if(hurt == false && demm > 3 && chet == false)
        {
            Movve();
        }
        
        
        // ground is updated after Movve, so Movve and Jumpp in this frame still see last frame's
        // value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each applies its scale half a second later, so
        // facing follows the rival with a 0.5-second lag. An equal x counts as right. Movve and
        // Attackk read the sign of localScale.x as the facing direction.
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
        // While hurt, sight and sightAtt keep their last values; no attack runs while hurt or dead.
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

        // roll runs from 1 to 9 here, so Giaapp plays "attack" on about 1 frame in 9 while sk3
        // lasts.
        if (sk3 == true)
        {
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

        // A light hit drains Mau at 1 per second and calls HealthEne.TruMau every frame. For
        // example, with hu1 = 0.5 about 0.5 is lost. When the timer ends, hurt and die stay set
        // only if hurt2 is still running.
        if(hurt1 == true)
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
        // A heavy hit drains at twice the light rate for hu2 seconds. If hurt1 and hurt2 are both
        // set, hurt and die stay set until both timers have ended.
        if (hurt2 == true)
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
    /// roll runs from 1 to 99 (the upper bound is exclusive). Each branch covers a fixed slice of that
    /// range, evaluated once per frame. roll = 1 to 10 walks forward (10 in 99), roll = 11 to 14 stops on
    /// the ground, and roll = 80 jumps.
    /// </summary>
    void Movve()
    {
        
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

            // Stopping needs ground, so in the air rolls 11 to 14 leave the velocity alone.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }


            // Each skill fires only on one exact roll value, about 1 in 99 frames, and only after its
            // timer reaches its max. Skills 1 and 2 also need the rival in sight.
            if (roll == 20 && sight == true && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            // Skill2 also needs ground. If the fighter is airborne, roll 30 does nothing and t2
            // keeps counting.
            if (roll == 30 && sight == true && t2 >= max2)
            {
                Skill2();
            }

            if (roll == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        } 

        
        // This check sits outside the hurt and att test. While sk3 lasts, rolls 51 to 59 (9 in 99)
        // add to the 1 in 9 chance in Update.
        if (roll > 50 && roll < 60 && sk3 == true)
        {
            Giaapp.GetComponent<Animator>().Play("attack");
        }
        


    }

    /// <summary>
    /// Both branches can run in one call, and they set the same upward velocity. Update clears
    /// doubleJump while grounded, so after that one jump in the air is allowed until the next
    /// landing. While sk3 is set, neither branch runs.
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
    /// Lunges at a quarter of speed in the facing direction: 2.5 normally, or 0.75 while sk3 holds
    /// speed at 3. Setting att here also blocks Movve's movement branch.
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
            // Spawns skil1 at cek1 with no rotation. Facing is not passed to the spawned object
            // here.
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
    /// Skill 3 starts only on the ground. If the fighter is airborne, the roll of 40 still zeroes
    /// the velocity but does not reset the cooldown.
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
        // Tag "danh" is a light hit with sound unless sk3 is set, so the GameObject needs an
        // AudioSource. roll runs 1 to 8, so 1 hit in 8 also sets die (unless sk3 is set) and
        // knocks back 10 with a lift of jumpHigh / 3. Other hits push 5 away from the hitter with
        // no lift. Knockback applies even during sk3.
        if(col.tag == "danh")
        {
            
            if (sk3 == false)
            {
                GetComponent<AudioSource>().Play();
                hurt = true; hurt1 = true;
            }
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



        // Tag "cau" works like "danh" but marks a heavy hit and plays no sound.
        if (col.tag == "cau")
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

        // Tag "box" marks a heavy hit and die at once, with no knockback, unless sk3 is set.
        if (col.tag == "box")
        {
            
            if (sk3 == false)
            {
                hurt = true; hurt2 = true;
                die = true;
            }
        }


        // Tag "bay" ignores sk3: it always marks a light hit and die and gives the big knockback.
        if(col.tag == "bay")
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
    /// Repeats the "box" hit on each physics step while the trigger overlaps. ht2 is not reset
    /// here, so once hu2 ends and clears hurt2, the next step sets it again and the heavy drain
    /// goes on while the overlap lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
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
        // A solid collision with "cau" is handled only when sk3 is off, so during sk3 it gives no
        // knockback either, unlike the trigger case.
        if (col.gameObject.tag == "cau" && sk3 == false)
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
