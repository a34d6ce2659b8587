/*
 * Drives a computer-controlled fighter that chases and fights the object tagged ene. Each frame
 * Update advances the cooldown and state timers, sends the state to the Animator through Animm,
 * picks a random action in Movve once the start delay has passed, and attacks whenever the attack
 * linecast hits the mas layers. Hits arrive through the trigger and collision callbacks, which set
 * hurt, hurt1, hurt2 and die and apply knockback. Update then drains Mau over hu1 or hu2 seconds
 * and clears those flags. Skills set sk1 or sk3, which block Movve until their timers in Update
 * run out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class rdHokagPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Set in Start to the first object tagged ene. Update reads its position every frame, so such
    /// an object must exist when Start runs or Update throws.
    /// </summary>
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
    public float attTimer, MaxAttTimer;

    public GameObject skil1;
    public Transform cek1;

    public Transform cek2;
    public GameObject skil2;

    public bool sk1, sk3;
    public float demSkil1, demSkil3;

    /// <summary>
    /// Start delay: grows from 0 until it reaches 3 and then stops, and Movve only runs once it is
    /// above 3, so the fighter holds still for about three seconds.
    /// </summary>
    public float demm;

    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Seconds since each skill was last used; skill n is ready when tn &gt;= maxn. Start zeroes
    /// them, so each skill first waits a full maxn.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt1 and hurt2 are separate damage timers lasting hu1 and hu2 seconds; hurt stays true
    /// while either of them runs.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    /// <summary>
    /// chet is set once the shared HealthPla.Mau is zero or below, and nothing in this class clears
    /// it; while it is set, Movve and Attackk are no longer called.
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
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        if (HealthPla.Mau <= 0f)
        {
            chet = true;
        }
        if (!sk1 && !sk3&& !hurt && demm>3 && !chet)
        {
            Movve();
        }


        // Ground is sampled after Movve has run, so Movve and Jumpp see the previous frame's
        // value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);



        // A new coroutine is started every frame, and each one sets the scale half a second later.
        // Facing therefore follows the target's side with a half-second lag, and the last
        // coroutine to finish decides it.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
        // Landing restores the air jump.
        if (ground)
        {
            doubleJump = false;
        }
        // The sight lines keep their last values while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            // Clearing att as soon as the target leaves the attack line lets Movve act again on
            // the next frame.
            att = false;
        }

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        // Skill 3 roots the fighter for 5 seconds. With speed and jumpHigh at zero, walking, jumps
        // and knockback all get zero velocity. Otherwise the two values are forced back to 10 and
        // 12 every frame, overriding anything set in the Inspector.
        if (sk3)
        {
            speed = 0f;
            jumpHigh = 0f;
            demSkil3 += Time.deltaTime;


            if (demSkil3 > 5f)
            {
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            speed = 10f;
            jumpHigh = 12f;
            demSkil3 = 0f;
        }

        // Damage over time: hurt1 drains Mau by 1 per second for hu1 seconds, so hu1 = 0.5 removes
        // about 0.5. HealthPla.TruMau is called on every frame of it.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // When this timer ends, hurt and die stay set only if the hurt2 timer is still
                // running.
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            // hurt2 drains at twice the rate, so hu2 = 1 removes about 2.
            Mau -= 2f * Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0f;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }

    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.8f, 2.8f, 1);
    }

    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.8f, 2.8f, 1);
    }

    /// <summary>
    /// Called before the rest of Update, so the Animator gets the previous frame's flags. speed is
    /// the size of the horizontal velocity, so -10 and 10 both give 10.
    /// </summary>
    void Animm()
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

    void Movve()
    {
        // The maximum is exclusive for ints, so roll is in 1..149. Moving covers 10 of 149 values,
        // stopping covers 4, and each of jump, skill 1, skill 2 and skill 3 covers 1.
        int roll = Random.Range(1, 150);
        // att here is the previous frame's value, because Update sets it after calling Movve.
        if (!hurt && !att)
        {
            if (roll >= 1 && roll <= 10)
            {
                // Walks in the facing direction, which comes from the sign of localScale.x.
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
            if (roll == 80)
            {
                Jumpp();
            }
            // Skill rolls fire only when that skill's cooldown is ready; otherwise the roll does
            // nothing.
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
    /// On the ground both branches run, so a ground jump also uses up doubleJump until the next
    /// grounded frame. In the air only an unused air jump applies.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(!doubleJump)
        {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Steps forward at a quarter of speed while attacking: 10 / 4 = 2.5 units per second when
    /// facing right.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Fires only on the ground and when not hurt, and only then restarts the cooldown.
    /// </summary>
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
    /// Sets sk1, so Skill 2 shares skill 1's one-second lock and animator flag.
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
    /// Spawns nothing; its effect is the 5-second root handled in Update.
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
    /// Knockback pushes away from the hitter. About 1 in 8 hits (roll == 1 out of 1..8) launches
    /// upward with die set; the others slide back at half speed with no vertical velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // danh1 hits use the hurt1 timer and play the hit sound, while cau1 hits use hurt2.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // The x velocity points away from the hitter: standing at x = 5 with the hitter at
                // x = 3 gives (10, 12).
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
        // Always sets die with no knockback. OnTriggerStay2D sets hurt2 again on every physics
        // step of contact, so the drain lasts as long as the contact.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Always launches, like the 1-in-8 case of the danh1 hit.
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
    /// A solid collision with cau1 is handled the same way as the cau1 trigger.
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
