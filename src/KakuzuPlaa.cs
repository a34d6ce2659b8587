/*
 * Drives an AI fighter that faces and approaches the object tagged "ene", and once a 3-second
 * start delay has passed it rolls a random action every frame. Update advances the cooldown and
 * skill timers and refreshes the ground and line-of-sight checks. It calls Movve, Attackk or the
 * skills only while no hurt, skill or dead flag blocks them. Hits arrive through the trigger and
 * collision callbacks, which set hurt flags and knockback velocity. While those flags last, Update
 * drains Mau and calls HealthPla, and Animm mirrors the flags into Animator parameters of the same
 * names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakuzuPlaa : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject khoi1;
    public GameObject plaa;

    private bool R, L;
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


    public Transform cek1, cek2, cek3;
    public GameObject skil2, skil3;

    /// <summary>
    /// Set by the skill methods and cleared by Update after about one second; while any of them is
    /// true, Update does not call Movve.
    /// </summary>
    public bool sk1, sk2,sk3;
    /// <summary>
    /// Seconds each sk flag has been set; each is held at 0 while its flag is false.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    public Transform stat, endd, attt;
    public bool sight,sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Seconds since Start; it stops counting once it reaches 3, and Movve waits until it exceeds
    /// 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Seconds since each skill last fired; Movve compares them with max1..max3 before calling
    /// Skill1..Skill3, which reset them to 0.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt is the general block, while hurt1 and hurt2 are two damage channels with their own
    /// durations hu1 and hu2, timed by ht1 and ht2.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1,hu2;
    private float ht1, ht2;

    /// <summary>
    /// die is set by knockdown hits and cleared when the hurt channels expire; chet is set once
    /// HealthPla.Mau reaches 0 and is never cleared here.
    /// </summary>
    public bool die,chet;
    public float Mau, mauMax;
    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // Replaced at Start by the first object tagged "ene", so an Inspector value is discarded;
        // facing, Skill3's range check and Dauu all measure against it.
        plaa = GameObject.FindGameObjectWithTag("ene");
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
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;
        Animm();
        // Once this holds, chet stays true for the rest of this object's life, stopping Movve and
        // Attackk.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (hurt == false &&  sk1 == false && sk3 == false && sk2==false && demm > 3 && chet==false)
        {
            Movve();
        }
        // A circle of radius 0.1 at cek, tested against the layers in las; ground clears
        // doubleJump below and gates Skill1 and Skill2.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each applies its flip 0.5 s later, so facing
        // follows the side the target was on half a second earlier; if the target crosses over,
        // the turn comes about 0.5 s after.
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
        // Sight values are refreshed only while not hurt. During a hit the last results stay; no
        // attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Because sightAtt is not refreshed during a hit, the hurt check here is what stops
        // attacks; att is cleared every frame these conditions fail.
        if (sightAtt == true && hurt == false && chet == false)
        {
            Attackk();
        }
        else
            att = false;
        // Each skill flag lasts just over 1 s: once its counter passes 1 the flag drops, and Movve
        // can run again if nothing else blocks it.
        if (sk1 == true)
        {
            demSkil1 = demSkil1 + Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
            demSkil1 = 0;
        if (sk2 == true)
        {
            demSkil2 = demSkil2 + Time.deltaTime;
            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
            demSkil2 = 0;
        
        if (sk3 == true)
        {
            demSkil3 = demSkil3 + Time.deltaTime;
            if (demSkil3 > 1f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
            demSkil3 = 0;

        // Drains Mau by 1 per second and calls HealthPla.TruMau every frame until ht1 exceeds hu1.
        // On expiry, hurt and die stay true only if hurt2 is still running, so overlapping hits
        // end together; with hu1 = 0.5 and hu2 = 1, one hit of each kind keeps hurt true for the
        // full second.
        if (hurt1 == true)
        {
            Mau = Mau - Time.deltaTime;
            HealthPla.TruMau();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }

        }
        // Works like hurt1 at twice the drain rate, calling HealthPla.TruNhiuMau, and hands hurt
        // and die back to hurt1 when it ends.
        if (hurt2 == true)
        {
            Mau = Mau - 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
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
    /// The scale magnitude 2.7 is fixed; the sign of x is what Movve and Attackk read as facing.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.7f, 2.7f, 1f);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.7f, 2.7f, 1f);
    }
    /// <summary>
    /// Runs before the ground and att updates in Update, so the Animator receives the previous
    /// frame's values for those two.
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
    /// <summary>
    /// Random.Range(int, int) excludes its upper bound, so roll is 1..149. The bands per frame are
    /// walk 1-10, stop 11-14 (ground only), skill1 21-24, skill2 31-37, skill3 41-44 (target within
    /// 8 units), and jump only at 80. All other values do nothing.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 150);



        // att here is the previous frame's value, since Update sets it only after calling Movve.
        if (hurt == false && att==false)
        {
            if (roll >= 1 && roll <= 10)
            {
                // Walking follows facing from localScale, so it heads toward the target only once
                // the delayed flip has landed.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
            }
            if (roll > 10 && roll < 15&&ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }



            if (roll > 20 && roll < 25)
            {
                // A skill fires only after its cooldown has run out; Skill1 and Skill3 also zero
                // horizontal speed first, so the fighter stands still while casting.
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }

            if (roll > 30 && roll <38)
            {

                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (roll > 40 && roll < 45)
            {
                // The target must be within 8 units horizontally; for example, at x = 2 with the
                // target at x = 9 the gap is 7, which passes.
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
    /// When grounded both branches run, so doubleJump becomes true but is cleared next frame by
    /// Update's ground check; in the air, only the one extra jump is allowed.
    /// </summary>
    public void Jumpp()
    {

        if (ground)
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
    /// Lunges at a quarter of speed in the facing direction; Update calls it every frame while
    /// sightAtt holds.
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
    /// Requires ground and no hurt; it resets t1, sets sk1 to pause Movve, and spawns khoi1 and
    /// skil1 at cek1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt==false)
        {
            t1 = 0;
            sk1 = true;       
            Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);

        }   
    }
    /// <summary>
    /// Requires ground and no hurt; it resets t2, sets sk3 as its pause flag, and then spawns
    /// effects at cek2 and cek3 0.1 s apart.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            sk3 = true;
            StartCoroutine(Skill2Effect());
        }
    }
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(khoi1, cek2.transform.position, Quaternion.identity);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(khoi1, cek3.transform.position, Quaternion.identity);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Not gated by ground; Skill3Effect spawns effects at cek1, cek2 and cek3 over 0.3 s, each
    /// skill prefab appearing 0.1 s after its khoi1.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }    
    }
    IEnumerator Skill3Effect()
    {
        
        Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(khoi1, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        Instantiate(khoi1, cek3.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Random.Range(1, 9) gives 1..8, so there is a 1-in-8 knockdown that sets die and launches the
    /// body away from plaa at speed and jumpHigh; otherwise it gets a half-speed push with vertical
    /// speed set to 0.
    /// </summary>
    public void Dauu()
    {
        int roll = Random.Range(1, 9);
        if (roll == 1)
        {
            die = true;
            if (transform.position.x > plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }
        else
        {
            if (transform.position.x > plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
    }

    /// <summary>
    /// danh1 also plays the AudioSource and uses hurt1, while cau1 uses the heavier hurt2; both
    /// apply the same 1-in-8 knockdown as Dauu, but push away from the collider rather than from
    /// plaa.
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // box1 causes a knockdown with no knockback; OnTriggerStay2D repeats it while the overlap
        // lasts, so hurt2 is set again every physics step.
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
                mybody.velocity = new Vector2(-10, jumpHigh);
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step of contact with cau1, so the 1-in-8 roll repeats; over 8 steps
    /// the chance of at least one knockdown is about 66%.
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
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }   
}
