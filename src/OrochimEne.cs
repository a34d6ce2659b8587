/*
 * Runs a computer-controlled fighter that plays against the object tagged "pla". Update advances
 * the start delay and three skill cooldowns and refreshes the ground check and two sight rays. It
 * attacks while the attack ray hits layer mas; otherwise, once past the 3 second start delay,
 * Movve rolls for walking, stopping, jumping or a skill. The trigger and collision handlers only
 * set hurt flags, the die flag and knockback, and Update then drains Mau while each hurt timer
 * runs and clears the flags. Death follows the shared static HealthEne.Mau, not the local Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrochimEne : MonoBehaviour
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
    /// Start delay in seconds; Movve is allowed only once this passes 3.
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
    /// <summary>
    /// How long, in seconds, hurt1 and hurt2 last once started.
    /// </summary>
    public float hu1;
    public float hu2;
    //Bi thuong
    float ht1;
    float ht2;
    public bool die;
    //Chet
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
        // Update reads this object's position every frame to pick the side to face.
        plaa = GameObject.FindGameObjectWithTag("pla");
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
        // Runs before the ground check below, so the animator gets last frame's ground value.
        Animm();

        // This class sets chet but never clears it, so one frame with HealthEne.Mau at 0 or below
        // stops movement and attacks from then on.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (!sk1 && !sk3 && !hurt && demm > 3 && !chet)
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // A new coroutine starts every frame and each applies its flip 0.5 s later, so the facing
        // trails the target by half a second.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }

        // Landing re-arms the extra jump in Jumpp.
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

        // Attackk runs every frame the ray hits, holding att true and creeping forward at a
        // quarter of speed. The else clears att on the first frame it misses.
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
        // hurt2 drains twice as fast, so hu2 = 0.5 costs about 1 Mau. hurt holds while either timer
        // still runs.
        if (hurt2)
        {
            //hurt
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
    /// <summary>
    /// The sign of localScale.x is the facing that Movve and Attackk use; negative means left.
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
        // The int overload excludes 150, so roll is 1..149. Per frame: 10/149 walk forward, 4/149
        // stop on ground, and 1/149 each for the jump (80) and the skills (20, 30, 40).
        int roll = Random.Range(1, 150);
        // att here is last frame's value, since Attackk runs later in Update.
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
            //skil
            if (roll == 80)
            {
                Jumpp();
            }

            // Skill1 also checks ground and hurt. If it refuses, t1 is not reset and the skill can
            // fire on a later roll.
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
    /// A ground jump also passes the second check and sets doubleJump, so an air jump is possible
    /// only after Update sees ground again and clears the flag.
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
    /// Resets its own cooldown t2 but sets sk1, so it shares Skill1's one-second lock and skil1
    /// animator flag.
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
    /// Spawns nothing; it only starts the five-second sk3 state.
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
    /// Hits only start states. Each tag sets hurt and one of the hurt timers, and some also set die
    /// and knockback; Update does the damage.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // roll is 1..8, so 1 hit in 8 is a heavy knockback (die flag, full speed plus jumpHigh
            // upward). The rest push at half speed with y set to 0. Knockback always points away
            // from the hitter.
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

        // Uses the same roll and knockback as danh, but starts hurt2, the faster drain, and plays
        // no sound.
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
        //bay + box
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a heavy knockback away from the hitter, plus the 1 Mau per second drain of hurt1.
        if (col.tag == "bay")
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
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid collider tagged cau gets the same handling as the cau trigger above.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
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
