/*
 * Runs a computer-controlled fighter that targets the object tagged pla. After a start delay,
 * Movve picks random actions each frame. The fighter turns toward the target with a half-second
 * lag. It attacks while a line cast from stat to attt hits the mas layers. Skills, hurt windows
 * and knockback follow the same flow as Tsunadde, but they react to the tags danh, cau, box and
 * bay and report damage to HealthEne. Choosing actions pauses during skill or hurt windows and
 * stops once HealthEne.Mau reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tsunaddenee : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found by tag in Start. Update reads its position every frame to choose facing, so an object
    /// tagged pla must exist.
    /// </summary>
    public GameObject plaa;

    private bool R, L;

    public float speed, jumpHigh;

    public bool ground;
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
    /// demm counts the start delay. t1 to t3 are compared with max1 to max3 as skill cooldowns in
    /// Movve.
    /// </summary>
    public float demSkil1, demSkil2, demm, t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// stat is the origin of both line casts. endd and attt are the far ends for the sight and
    /// attack checks.
    /// </summary>
    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    public bool die, chet;

    public float Mau, mauMax;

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
        // Stops adding once demm reaches 3 and is never reset, so the delay happens only once per
        // spawn.
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        Animm();

        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }



        // Actions are chosen only after the delay, outside skill and hurt windows, and before
        // defeat.
        if (sk1 == false && sk2 == false && hurt == false && demm > 3 && chet == false)
        {
            Movve();
        }

        
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        

        // A turn coroutine starts on every frame, and each one flips the scale 0.5 s later. Facing
        // therefore follows the target with a half-second lag, and several queued flips can still
        // land after the target crosses back.
        if(transform.position.x > plaa.transform.position.x)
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

        // Sight values are frozen while hurt; no attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            // Linecast returns the first hit on the mas layers. Converted to bool, it is true when
            // any such collider crosses the line.
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk runs on every frame the attack line hits, each time nudging forward at speed/4.
        // The flag clears on the first frame the line misses.
        if (sightAtt == true && hurt == false && chet == false)
        {
            Attackk();        
        }
        else
        {
            att = false;
        }

        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                demSkil1 = 0;
                // Ending sk1 here restores nothing, because the enemy Skill2 never sets a lock.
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
            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if (hurt1 == true)
        {
            // Light window, as on the player: Mau falls by 1 per second while HealthEne.TruMau is
            // called every frame.
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // When one window ends, hurt and die stay on only while the other window still
                // runs.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }

        }

        if (hurt2 == true)
        {
            // Heavy window drains at 2 per second and calls HealthEne.TruNhiuMau each frame.
            Mau -= 2f * Time.deltaTime;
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
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.3f, 3.3f, 1);
    }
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

        // With ints the upper bound is excluded, so roll is 1 to 149. Per frame, 10 in 149 run
        // forward and 4 in 149 stop when grounded. Values 80, 20, 30 and 40 each have a 1 in 149
        // chance of jump, Skill1, Skill2 or Skill3, and the skills fire only once their cooldowns
        // have passed.
        int roll = Random.Range(1,150);
        // att still holds last frame's sight result, because Update runs Movve before the attack
        // check. While the enemy is attacking, no move is chosen.
        if(hurt == false && att == false)
        {
            if( roll >= 1 && roll <= 10)
            {
                if (transform.localScale.x > 0f)
                    {
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);

                     }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            
                    }
                
            }
            if(roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if(roll == 80)
            {
                Jumpp();
            }
            if(roll == 20 && t1 >= max1)
            {
                // Stops before Skill1 so the dash starts from rest. Skill1 can still refuse when
                // airborne, and then t1 is not reset.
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
    /// When grounded, both branches fire, set the same velocity and mark doubleJump. Update clears
    /// doubleJump again on any frame that ground is still true.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0f)
        {
            // Called every frame the attack line hits, so the forward nudge repeats for as long as
            // the target stays in range.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }


    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }
    }
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Unlike the player version, this Skill2 does not lock movement.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            sk2 = true;
            
            StartCoroutine(Skill2Effect());
        }

    }
    IEnumerator Skill2Effect()
    {
        // hurt is checked once, when the coroutine starts. If set then, no effect spawns.
        if (hurt == false)
        {
            yield return new WaitForSeconds(0.2f);
            Instantiate(skil2, cek.transform.position, Quaternion.identity);
        }
        
    }
    public void Skill3()
    {
        if (ground == true)
        {
            t3 = 0;
            Instantiate(skil3, cek1.transform.position, Quaternion.identity);
        }
    }


    /// <summary>
    /// Listens for danh, cau, box and bay, where Tsunadde listens for the same names ending in 1.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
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
                    // Pushed away from the hitter: positive x when this fighter is to the hitter's
                    // right.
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
                    // Non-launch hits push at speed/2 with zero vertical velocity.
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
        if (col.tag == "cau")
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
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            // box forces the heavy window and die with no knockback. OnTriggerStay2D repeats this
            // while overlapping.
            die = true;
        }
        if(col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                // bay always launches with a horizontal 10 rather than speed.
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
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // A solid cau body hits the same way as the cau trigger.
        if (col.gameObject.tag == "cau")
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
    void OnCollisionStay2D(Collision2D col)
    {
        // Runs every physics step while touching a cau body. Each step sets hurt2 and re-rolls the
        // 1-in-8 launch. Because ht2 is not reset, steady contact restarts the heavy window as
        // soon as it ends.
        if (col.gameObject.tag == "cau")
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
