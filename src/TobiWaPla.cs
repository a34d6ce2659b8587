/*
 * Runs a computer-controlled fighter with the same moves and hit handling as Tobi, driven by
 * random rolls instead of buttons. Start finds the object tagged ene and uses it as the target
 * plaa. Update then waits three seconds, keeps turning toward the target, casts two lines to
 * detect it and attacks while the attack line hits. Movve rolls once per frame to choose moving,
 * stopping, jumping or a skill whose cooldown has run out. Trigger and collision callbacks start
 * the light and heavy hurt states, which drain Mau and block movement and attacks until they
 * expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TobiWaPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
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

    public GameObject plaa;

    public Transform stat;
    public Transform endd;
    public Transform attt;

    /// <summary>
    /// Results of the linecasts from stat to endd and from stat to attt against the mas layers.
    /// </summary>
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Startup delay in seconds; Movve runs only after this exceeds 3.
    /// </summary>
    public float demm;

    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    /// <summary>
    /// Time spent so far in each hurt state, compared with hu1 and hu2.
    /// </summary>
    private float ht1;
    private float ht2;

    public bool die;

    public bool chet;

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

        // The target is looked up once, at start, by tag.
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();


    }

    // Update is called once per frame
    void Update()
    {

        // Counting stops once the value reaches 3, so it does not keep growing for the rest of the
        // game.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }


        // Random movement waits for the startup delay and stays off while hurt, while sk1 or sk3
        // is set, or once chet is set.
        if (hurt == false && sk1 == false && sk3 == false && demm > 3&&chet==false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // Each frame starts a new turn coroutine, so facing follows the target with a 0.5 s lag.
        // If the target crosses sides, coroutines started earlier still finish, and whichever
        // finishes last decides the scale.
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

        // Sight casts freeze while hurt, so sightAtt keeps its last value; no attack runs while
        // hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            // Both lines start at stat; only the shorter red line to attt decides whether to
            // attack.
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs on every frame the attack line hits, keeping att true; on the first frame
        // it stops hitting, att is cleared.
        if (sightAtt == true && hurt == false && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }


        // hurt1 drains Mau at one unit per second for hu1 seconds. On expiry, hurt and die stay
        // set only while hurt2 is still running.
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

        // hurt2 drains twice as fast; with hu2 of 2, Mau drops by about 4 over the whole state.
        if (hurt2 == true)
        {

            Mau -= 2*Time.deltaTime;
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
    /// Facing is the sign of localScale.x, which Movve and Attackk read to pick a direction.
    /// </summary>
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
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {
        // One roll of 1 to 149 per frame. The bands give 10/149 move forward, 4 stop, 1 jump (roll ==
        // 80), and skill chances of 4, 7 and 4 out of 149, each gated by its cooldown.
        int roll = Random.Range(1, 150);

        // roll is drawn before this check, so on a hurt or attacking frame the move is simply
        // skipped.
        if (hurt == false && att == false)
        {//có thể chạy

            if (roll >= 1 && roll <= 10)
            {
                // Forward means the facing direction, which the turn coroutines point toward the
                // target.
                if (transform.localScale.x > 0)
                {

                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }

            }
            // Stopping happens only on the ground, so an airborne fighter keeps its horizontal
            // speed.
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }

            if (roll > 20 && roll < 25&&t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (roll > 30 && roll < 38&&t2>=max2)
            {
                Skill2();
            }
            // Skill3 needs the target within 8 units horizontally as well as an elapsed cooldown;
            // a target 10 units away never triggers it.
            if (roll > 40 && roll < 45)
            {
                if (Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8&&t3>=max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }

        }

    }


    

    public void Jumpp()
    {
       
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // This second test does not check ground, so a jump from the ground also sets doubleJump.
        // Update clears it again while the probe still finds ground.
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void Attackk()
    {
        // Quarter-speed lunge in the facing direction; Update clears att once sightAtt stops
        // hitting.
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

        // Skills need ground and no hurt. Resetting t1 restarts the cooldown that Movve checks
        // against max1.
        if (ground == true && hurt == false)
        {
            t1 = 0;
            mybody.velocity = new Vector2(0, jumpHigh * 1.5f);
            StartCoroutine(Skill1Effect());
        }
    }
    IEnumerator Skill1Effect()
    {
        // hurt is read only before the 0.3 s wait, so a hit during the wait still lets all three
        // spawns happen.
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
    /// roll is 1 to 8 because the int Range excludes its top value. One hit in 8 knocks the fighter
    /// down and launches it away from the collider; the rest push it away at half speed with no
    /// vertical motion.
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


        // box1 always means the heavy state plus die, with no knockback; OnTriggerStay2D keeps
        // reapplying it.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;

            die = true;
        }

        // bay1 always knocks down, launching at a fixed horizontal speed of 10 instead of speed.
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
    /// Unlike Tobi, continued contact with a cau1 body reruns the hit on every physics step, so
    /// each step rolls the 1-in-8 knockdown again and resets the knockback velocity.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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



}
