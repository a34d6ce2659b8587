/*
 * Runs the opposing computer-controlled fighter, which targets the object tagged "ene", uses
 * HealthPla for its life and reacts to the hit tags danh1, cau1, box1 and bay1. Each Update
 * advances the start delay and skill cooldowns and refreshes ground and sight. It attacks while
 * the attack ray hits layer mas; otherwise it rolls Movve once the 3 second delay has passed. Hit
 * handlers set hurt, hurt1 or hurt2, die and knockback, and Update turns those flags into a timed
 * Mau drain, calling HealthPla each frame. chet follows HealthPla.Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrochimPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    //Skill 1,2
    public bool att;  //Attack danh thuong
    public float attTimer;
    public float MaxAttTimer;
    public GameObject skil1;  //Daan
    public Transform cek1;
    public Transform cek2;
    public GameObject skil2;  //daan
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;
    /// <summary>
    /// Seconds since start, counted up to just past 3; until then Movve is skipped.
    /// </summary>
    public float demm;  //start
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    // Thoi gian Skill
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    //Enemy
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    //Bi thuong
    float ht1;
    float ht2;
    public bool die;
    //Chet
    public bool chet;
    /// <summary>
    /// Local health, set to mauMax in Start and lowered while hurt; the chet check reads
    /// HealthPla.Mau instead.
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
        // A tagged object must exist, since Update reads plaa every frame.
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        /////////////////////★ Demm >3 && ★/////////////////
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The animator is fed before ground is refreshed, so it lags the physics check by one
        // frame.
        Animm();

        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Casting, being hurt, the start delay and death each block the random movement.
        if (!sk1 && !sk3 && !hurt && demm > 3 && !chet)
        {
            Movve();
        }


        // ground is true when a circle of radius 0.1 at cek overlaps any collider on layers las.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // Each frame queues a flip that lands 0.5 s later, so the fighter turns toward the target
        // with a half-second delay.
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
        //An boss neu hurt
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            //tia att
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // sightAtt takes priority: Attackk runs every frame the ray hits, and att drops only on
        // the first frame it misses.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }


        //Limit1 Phan faste retired Skill
        if (sk1)  //sk1-> Skill1
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }
        //Limit2 Phan faste retired Skill
        if (sk3)  //sk3-> Skill3
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 5f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            demSkil3 = 0f;
        }





        //Vet thuong
        if (hurt1)
        {
            //hurt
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
        // Drains 2 Mau per second, so hu2 = 0.5 costs about 1. hurt holds while either timer still
        // runs.
        if (hurt2)
        {
            //hurt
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
    /// A negative x scale mirrors the sprite, and Movve and Attackk read that sign as the facing.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.6f, 2.6f, 1f);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.6f, 2.6f, 1f);
    }
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        //set speed
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }



    void Movve()
    {
        // roll is 1..149; each skill value has a 1/149 chance per frame and still needs its cooldown.
        int roll = Random.Range(1, 150);
        // att is last frame's value here, since Attackk runs after Movve in Update.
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

            // A roll of 11 to 14 stops the horizontal motion only when on the ground.
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            //skil
            if (roll == 80)
            {
                Jumpp();
            }

            if (roll == 20 && t1 >= max1)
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
    /// From the ground both checks pass and doubleJump is used at once. Another jump needs Update
    /// to see ground and clear the flag.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Called each frame while sightAtt holds; it moves at a quarter of speed toward the facing
    /// side.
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
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Sets sk1 rather than a flag of its own, so it shares Skill1's one-second lock and animation
    /// while keeping its own cooldown t2.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            sk1 = true;
            Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Only starts the sk3 state; nothing is spawned.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// danh1 hits play the AudioSource and start hurt1. With a roll of 1 to 8, one hit in eight is
    /// a heavy knockback with die set; the rest push away at half speed with no vertical speed.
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

        // cau1 follows the same roll but starts hurt2, which drains twice as fast, and plays no
        // sound.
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
        //bay + box
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 always gives the heavy knockback away from the hitter and starts hurt1.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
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
    /// A non-trigger collider tagged cau1 is handled like the cau1 trigger.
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
}
