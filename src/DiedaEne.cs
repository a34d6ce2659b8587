/*
 * Drives a computer-controlled fighter with the player's moveset. Each frame Update ticks three
 * skill cooldowns, refreshes the ground and line-of-sight checks and turns toward the object
 * tagged pla. After a start delay it lets Movve roll random walks, jumps and skills. Trigger and
 * collision callbacks set hurt flags and knockback, and Update drains health until those flags
 * expire after hu1 or hu2 seconds. Skill3 enters an sk3 state that suspends gravity for four
 * seconds and changes what Attackk, Skill1 and Skill2 spawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiedaEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject khoi1;
    public GameObject khoi2;
    public GameObject plaa;
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject attt1;
    public GameObject attt2;
    public GameObject skil1;
    public Transform cek1;
    public GameObject skil2;
		public GameObject skil22;
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    public GameObject skil3;

    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Seconds since Start, counted while below 3; Movve only runs once it exceeds 3, so the
    /// fighter idles briefly after spawning.
    /// </summary>
    public float demm;


    /// <summary>
    /// Cooldown counters grow by deltaTime each frame. Movve casts a skill only once its counter
    /// reaches max1, max2 or max3, and the skill resets that counter to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;


    /// <summary>
    /// hurt blocks Movve and the sight checks. hurt1 and hurt2 are two damage-over-time states that
    /// keep it set; each lasts hu1 or hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    /// <summary>
    /// chet is set once HealthEne.Mau is at or below zero; it stops Movve and the sight-based
    /// attack.
    /// </summary>
    public bool chet;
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
        // Facing and Skill3's range check both read this object, so an object tagged pla must
        // exist at Start.
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
       

    }

    // Update is called once per frame
    void Update()
    {
        if (demm < 3)
        {
            demm = demm + Time.deltaTime;
        }

        // Height is capped at 1.5, which also stops the upward drift of a jump or of the
        // zero-gravity sk3 state.
        if (transform.position.y > 1.5f)
        {
            transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
        }
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;


      

        Animm();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (hurt == false && demm > 3 && chet == false)
        {
            Movve();


        }



        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A new coroutine starts every frame and flips localScale half a second later, so facing
        // follows the player's side with a 0.5 s lag.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }


        // Touching ground re-arms the air jump in Jumpp.
        if (ground == true)
        {
            doubleJump = false;
        }

        // The line casts refresh only when the fighter is neither hurt nor in sk3; otherwise sight
        // and sightAtt keep their last values.
        if (hurt == false && sk3 == false)
        {

            Debug.DrawLine(
                stat.transform.position,
                endd.transform.position,
                Color.green
                );
            sight = Physics2D.Linecast(
                stat.transform.position,
                endd.transform.position,
                mas
                );

            Debug.DrawLine(
                stat.transform.position,
                attt.transform.position,
                Color.red
                );
            sightAtt = Physics2D.Linecast(
                stat.transform.position,
                attt.transform.position,
                mas
                );


        }


        // att follows sightAtt: while something on mas crosses the stat-to-attt line, Attackk
        // keeps att set, and it drops as soon as that stops or hurt or chet is set.
        if (sightAtt == true && hurt == false && chet == false)
        {

            Attackk();

        }
        else
        {
            att = false;
        }




        // Range's int maximum is exclusive, so the roll is 1..29 and about one frame in 29 fires
        // Attackk. Only that call depends on the roll; the timer, gravity and four-second end run
        // on every sk3 frame.
        if (sk3 == true)
        {
						int roll=UnityEngine.Random.Range(1, 30);
						if(roll==3)
            Attackk();
            demSkil3 += Time.deltaTime;

            mybody.gravityScale = 0;

            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;

                Instantiate(skil3, transform.position, Quaternion.identity);
            }

        }
        else
        {
            // Outside sk3, gravity is forced back to 3 every frame.
            mybody.gravityScale = 3.0f;
            demSkil3 = 0;
        }

        // For hu1 seconds hurt1 drains Mau at 1 per second and calls HealthEne.TruMau each frame.
        // When it ends, hurt and die stay set only if hurt2 is still running. Example: after a
        // danh hit and then a cau hit, hurt stays true until hurt2 also ends.
        if (hurt1 == true)
        {
            Mau = Mau - Time.deltaTime;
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
        // hurt2 drains Mau twice as fast, 2 per second, and calls HealthEne.TruNhiuMau instead.
        if (hurt2 == true)
        {
            Mau = Mau - Time.deltaTime * 2;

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
        transform.localScale = new Vector3(-3.5f, 3.5f, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
    }
    /// <summary>
    /// The speed parameter is the absolute horizontal velocity, so motion in either direction reads
    /// the same.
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

    /// <summary>
    /// One roll in 1..149 per frame picks at most one action: 1-10 walk forward, 11-14 stop if
    /// grounded, 80 jump, 21-24 Skill1, 31-37 Skill2, and 41-44 Skill3 when within 8 units of the
    /// player. Each skill branch also needs its cooldown ready. Any other roll leaves the velocity
    /// as it is.
    /// </summary>
    void Movve()
    {
        int roll = UnityEngine.Random.Range(1, 150);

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

            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }

            if (roll > 20 && roll < 25 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll > 30 && roll < 38 && t2 >= max2)
            {

                Skill2();
            }

            if (roll > 40 && roll < 45)
            {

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
    /// On the ground both branches run and set the same upward velocity. doubleJump becomes true,
    /// but Update clears it while grounded, so one air jump stays available after leaving the
    /// ground.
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

    /// <summary>
    /// During sk3 it spawns attt1 and attt2 at cek without touching att; otherwise it sets att and
    /// lunges forward at a quarter of speed.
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

					if (transform.localScale.x > 0)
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
    /// The normal cast needs footing, no hurt and no sk3. During sk3 it spawns at y = -4.26 under
    /// the fighter's x instead. Both paths reset t1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false)
        {
            t1 = 0;

            Instantiate(khoi1, transform.position, Quaternion.identity);

            Instantiate(skil1, transform.position, Quaternion.identity);
        }


        if (sk3 == true)
        {
            t1 = 0;

            Instantiate(khoi1, new Vector3(transform.position.x, -4.26f, transform.position.z), Quaternion.identity);

            Instantiate(skil1, new Vector3(transform.position.x, -4.26f, transform.position.z), Quaternion.identity);
        }
    }

    /// <summary>
    /// The normal cast spawns skil2 at cek1; during sk3 it spawns skil22 at the fighter's own
    /// position.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false)
        {
           
            t2 = 0;
            Instantiate(khoi2, cek1.transform.position, Quaternion.identity);

            Instantiate(skil2, cek1.transform.position, Quaternion.identity);
        }
        if (sk3 == true)
        {
            t2 = 0;

            Instantiate(khoi2, transform.position, Quaternion.identity);
            Instantiate(skil22, transform.position, Quaternion.identity);
        }

    }

    /// <summary>
    /// Resets t3, spawns khoi2, drops gravity and jumps; Update then holds gravity at 0 and ends
    /// the state after four seconds.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false)
        {

            t3 = 0;
            Instantiate(khoi2, transform.position, Quaternion.identity);

            sk3 = true;
            mybody.gravityScale = 0;
            Jumpp();
        }
    }


    /// <summary>
    /// A roll of 1 out of 1..8 (a 1-in-8 chance) sets die and launches the fighter with jumpHigh.
    /// Any other roll pushes it at speed/2 with vertical velocity zeroed. The push is always away
    /// from the hitter: at x=5 with the hitter at x=3, velocity is +speed/2.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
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

        // box hits set hurt2 and die without any knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }





        // bay always sets die and launches with a fixed horizontal speed of 10 rather than speed.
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
    /// <summary>
    /// While the fighter stays inside a box trigger, hurt2 and die are re-applied every physics
    /// step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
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
    /// The roll repeats on every physics step while touching cau, so long contact makes the die
    /// launch very likely.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
