/*
 * Runs an AI copy of the hero's move set. After a start delay of about 3 seconds, Update calls
 * Movve, which rolls a random number each frame to walk, stop, jump or start a skill, while line
 * casts from stat decide when to attack. Start finds the target by the "pla" tag, and the
 * character turns toward it through delayed coroutines. Skill phases and hurt phases work as in
 * the hero, but hits come from the tags danh, cau, box and bay, and chet follows HealthEne. Animm
 * pushes the flags to the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShiS2e : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;


    /// <summary>
    /// Start replaces this with the object found by the "pla" tag. Update reads its x position
    /// every frame to choose a facing.
    /// </summary>
    public GameObject plaa;

    private bool R, L;

    public float speed, jumpHigh;
    public bool ground, doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;

    public Transform cek2;
    public GameObject skil2, skil1;
    public bool sk1, sk3;
    public float demSkil1, demSkil3;
    public GameObject Giaapp;

    public Transform stat, endd,attt;
    public bool sight,sightAtt;
    public LayerMask mas;

    /// <summary>
    /// demm counts up from 0 and stops being increased once it reaches 3. Movve runs only after
    /// demm passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Movve allows each skill only after its counter has reached max1, max2 or max3. Each Skill
    /// method resets its counter.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    public bool die;
    public bool chet;

    public float Mau, mauMax;


    private void Start()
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





    private void Update()
    {
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
 
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();

        // Once chet is set it stops Movve and attacks, and nothing here clears it.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt &&demm>3 && !chet)
        {
              Movve();
        }


        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);


        // A new coroutine starts every frame, and each applies its flip 0.5 s later. Facing
        // therefore follows the side the player was on half a second earlier.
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


        // sight is a line-of-sight check to endd, sightAtt a shorter check to attt. Both keep their
        // last value while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
        
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }


        // While the short cast hits something in mas, Attackk runs every frame, keeping att true
        // and rewriting velocity to speed / 4. att clears on the first frame sightAtt is false.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }


        // skil1 is visible only while sk3 is on. There is no activee here, so Movve can keep
        // moving during sk1.
        if (sk1) // animation
        {
            skil1.SetActive(sk3);
 
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            skil1.SetActive(false);
            demSkil1 = 0;
        }

        if (sk3) // animation




        {
            // Range(1, 10) yields 1-9; roll == 3 plays the armour's attack animation about one
            // frame in nine during the stance.
            int roll = Random.Range(1, 10);
            if (roll == 3)
            {
                Giaapp.GetComponent<Animator>().Play("attack");
            }
            // These lines overwrite speed and jumpHigh every frame: 3 and 0 during the 10-second
            // sk3 phase, and 10 and 12 otherwise. Jumpp also refuses to jump while sk3 is set.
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
            jumpHigh = 12;
            speed = 10;
            demSkil3 = 0;
        }

        // Same damage over time as the hero: 1 per second over hu1, 2 per second over hu2. Ending
        // the last phase clears hurt and the knockdown.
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

        // The first phase to end leaves hurt and die set as long as the other phase is still
        // active. For example, hu2 = 1.5 costs about 3 Mau.
        if (hurt2)
        {
            Mau -= (2 * Time.deltaTime);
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
    /// Animm is called before this frame's ground and sight updates, so the Animator sees the
    /// previous frame's state.
    /// </summary>
    private void Animm()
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
    /// Range(1, 150) yields 1 to 149. Rolls 1-10 walk in the facing direction, about 4 times a
    /// second at 60 frames per second (60 × 10 / 149). Rolls 11-14 stop if grounded, 20, 30 and 40
    /// try Skill1 to Skill3, and 80 jumps. Any other roll leaves velocity as it is.
    /// </summary>
    private void Movve()
    {
        int roll = Random.Range(1, 150);
        // Update has already excluded hurt; checking att here keeps Movve from moving while
        // Attackk is steering.
        if (!hurt && !att)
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
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80) // nhảy
            {
                Jumpp();
            }
            if (roll == 20 && t1 >= max1)
            {
                // Skill1 and Skill3 stop horizontal motion first, while Skill2 keeps it.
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
    /// The second branch has no ground check. From the ground, both branches run in one call: the
    /// second rewrites the same jumpHigh and sets doubleJump, so a ground jump uses up the air
    /// jump.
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
    /// Lunges in the facing direction at speed / 4: 2.5 normally, or 0.75 during sk3.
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
            mybody.velocity = new Vector2(-speed / 4,mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Unlike the hero's Skill2, movement stays enabled while the copies spawn.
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
    /// <summary>
    /// Spawns four skil2 copies 0.1 s apart, each at cek2's position at the moment it spawns.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// There is no hurt check here, but Movve calls this only when not hurt.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }



    /// <summary>
    /// danh and bay start hurt1, while cau and box start hurt2. sk3 stops the hurt flags for every
    /// tag except bay.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }


            // Range(1, 9) gives 1 to 8, so a knockdown with a launch away from the hitter happens
            // one time in eight; otherwise a flat push of 5 is applied. The push still happens
            // under sk3.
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



        if (col.tag == "cau")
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
        
        
        
        
        // box applies no push. OnTriggerStay2D repeats these flags on every physics step, so hurt2
        // restarts as soon as it ends for as long as the overlap lasts.
        if (col.tag == "box" )
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }  
        // bay ignores sk3 and always knocks down and launches the character.
        if (col.tag == "bay")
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
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box" )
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
    /// This is the solid-contact form of the cau hit. Unlike the trigger version, the push is also
    /// skipped under sk3.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau" )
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
}
