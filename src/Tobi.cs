/*
 * Drives a player-controlled 2D fighter. Public methods called from on-screen buttons set movement
 * flags, jump, attack or start one of three skills, and Update turns those flags into Rigidbody2D
 * velocity each frame. Update also advances the skill cooldown timers t1 to t3, refreshes the
 * Animator and runs two timed hurt states that drain Mau. Physics callbacks start those hurt
 * states from tagged triggers and collisions, in some cases setting die and launching the body
 * away from the source. Wall contact while airborne sets dinh, which blocks horizontal steering
 * until the body is grounded or leaves the wall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tobi : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Held-direction flags set by MoveR and MoveL and cleared only by Move0; Update reapplies
    /// their velocity every frame for as long as they stay set.
    /// </summary>
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;

    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Ground probe point; Update tests a 0.1-unit circle here against the las layers.
    /// </summary>
    public Transform cek;
    public LayerMask las;

    public bool att;
    /// <summary>
    /// Seconds since the current attack began; Update clears att once this passes MaxAttTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;


    public GameObject skil1;
    public GameObject skil11;
    public GameObject skil111;
    public Transform cek1;


    public Transform cek2;
    public GameObject skil2;

    public Transform cek3;
    public GameObject skil3;

    public bool sk1;
    public bool sk3;

    public float demSkil1;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill was last used, reset by Skill1 to Skill3; TobiControl compares them
    /// with max1 to max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks steering and skills; hurt1 and hurt2 are the light and heavy timed hit states
    /// that keep it set.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    /// <summary>
    /// Elapsed time in the current hurt1 and hurt2 states, compared with hu1 and hu2.
    /// </summary>
    private float ht1;
    private float ht2;

    public bool die;

    /// <summary>
    /// Set once HealthPla.Mau reaches zero or less; nothing in this class clears it.
    /// </summary>
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// True while touching a wall in the air, set by OnCollisionStay2D; Update then skips
    /// horizontal steering.
    /// </summary>
    public bool dinh;





    // Use this for initialization
    void Start()
    {
        // Health starts full at the inspector maximum.
        Mau = mauMax;

        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();


    }

    // Update is called once per frame
    void Update()
    {


        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Steering applies only while free. If R and L are both set, the L assignment runs second
        // and its velocity wins.
        if (hurt == false && die == false&&dinh==false)
        {
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
        if (ground)
        {
            doubleJump = false;
        }


        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;

            }

        }
        // Light-hit state: drains Mau at one unit per second for hu1 seconds and calls
        // HealthPla.TruMau every frame. On expiry, hurt and die stay set only if the heavy state
        // is still running; for example, hurt2 true keeps hurt true.
        if (hurt1 == true)
        {


            Mau -= Time.deltaTime;

            HealthPla.TruMau();

            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Heavy-hit state drains twice as fast as hurt1 and lasts hu2 seconds. If both states
        // overlap, hurt holds until both have ended.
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
    /// <summary>
    /// Mirrors state into Animator parameters. speed is the absolute horizontal velocity, so either
    /// direction plays the run animation.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    public void MoveR()
    {
        // Facing is encoded in the sign of localScale.x, which Attackk reads to choose its lunge
        // direction.
        transform.localScale = new Vector3(2.5f, 2.5f, 1);
        R = true;

    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.5f, 2.5f, 1);
        L = true;



    }
    public void Move0()
    {
        R = false;
        L = false;

        // Stops horizontal motion immediately and keeps vertical motion, so a jump in progress
        // continues.
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // One extra jump is allowed in the air; Update clears doubleJump again whenever the probe
        // finds ground.
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void Attackk()
    {
        att = true;
        // A small lunge at a quarter of speed in the facing direction; Update ends att after
        // MaxAttTimer.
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

        // Needs ground and no hurt. The body is launched at 1.5 times jumpHigh, and the spawns
        // follow 0.3 s later at cek1, which moves with the body.
        if (ground == true && hurt == false)
        {
            t1 = 0;
            mybody.velocity = new Vector2(0, jumpHigh * 1.5f);
            StartCoroutine(Skill1Effect());
        }
    }
    IEnumerator Skill1Effect()
    {
        // hurt is tested once, before the wait, so a hit during the 0.3 s does not cancel the
        // three spawns.
        if (hurt == false)
        {
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil11, cek1.transform.position, Quaternion.identity);
            Instantiate(skil111, cek1.transform.position, Quaternion.identity);
        }
    }
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");

            StartCoroutine(Skill2Effect());
        }
    }
    IEnumerator Skill2Effect()
    {
        // The spawn comes 0.6 s after the skil2 trigger, and a later hit does not stop it.
        yield return new WaitForSeconds(0.6f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
    }

    public void Skill3()
    {
        if (hurt == false && ground == true)
        {

            t3 = 0;
            myanim.SetTrigger("skil3");

            StartCoroutine(Skill3Effect());
        }
    }
    IEnumerator Skill3Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// The int overload of Random.Range excludes its top value, so roll is 1 to 8 and a knockdown
    /// happens 1 time in 8. Knockback points away from the collider: if this body is to the right
    /// of it, x is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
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


        // box1 always sets the heavy state and die, with no knockback; OnTriggerStay2D keeps these
        // flags set for as long as the overlap lasts.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;

            die = true;
        }

        // bay1 always knocks down, with a fixed horizontal speed of 10 instead of speed.
        if (col.tag == "bay1")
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
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;

            die = true;
        }
    }

    /// <summary>
    /// Same heavy-hit handling for a solid cau1 body, rolled once when contact begins.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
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
    /// Touching a wall while airborne sets dinh; touching it on the ground clears it, so landing
    /// against a wall restores steering.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
