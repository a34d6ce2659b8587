/*
 * Moves a player-controlled fighter in response to calls from on-screen buttons. MoveR and MoveL
 * set a direction flag and the facing, Move0 clears both, and Update turns the flag into velocity.
 * That happens only while the fighter is active, not hurt, not in die and not stuck on a wall in
 * the air. Update also runs the skill, attack and damage timers and sends the state to the
 * Animator. The collision callbacks set the hurt flags and dinh.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rdHokage : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    bool R;
    bool L;

    /// <summary>
    /// Cleared by Skill1 and restored when the sk1 timer ends; while it is false, walking and both
    /// jumps are blocked.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    /// <summary>
    /// att stays on until attTimer passes MaxAttTimer. Calling Attackk again does not restart the
    /// count.
    /// </summary>
    public float attTimer, MaxAttTimer;

    public GameObject skil1;
    public Transform cek1;

    public Transform cek2;
    public GameObject skil2;

    public bool sk1, sk3;
    public float demSkil1, demSkil3;

    /// <summary>
    /// Seconds since each skill's last use; rdHokageControll shows skill n's button when tn &gt;=
    /// maxn.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt stays true while either of the hurt1 or hurt2 damage timers runs.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    public bool die,chet;

    public float Mau, mauMax;

    /// <summary>
    /// Set while touching a wall in the air; it blocks the horizontal input in Update.
    /// </summary>
    public bool dinh;
    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;
    }

    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        if (HealthPla.Mau <= 0f)
        {
            chet = true;
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // When R and L are both set, L is written last and wins. With neither set, the existing
        // horizontal velocity is left alone.
        if (activee && !hurt && !die && !dinh)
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



        // sk1 lasts just over one second. Its end also restores activee, even when sk1 came from
        // Skill2, which never cleared it.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0f;
                sk1 = false;
                activee = true;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        // Skill 3 zeroes speed and jumpHigh for 5 seconds; at all other times they are forced to
        // 10 and 12 every frame.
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

        // hurt1 drains Mau by 1 per second and hurt2 by 2 per second. When one timer ends, hurt
        // and die stay set only if the other timer is still running.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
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

    /// <summary>
    /// The speed parameter is the size of the horizontal velocity, so moving left or right at 10
    /// both give 10.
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

    public void MoveR()
    {
        // The sign of the x scale sets the facing, and Attackk reads it.
        transform.localScale = new Vector3(2.8f, 2.8f, 1);
        R = true;
    }

    public void MoveL()
    {
        transform.localScale = new Vector3(-2.8f, 2.8f, 1);
        L = true;
    }

    /// <summary>
    /// Also stops horizontal motion at once, because Update only writes velocity while a direction
    /// flag is set.
    /// </summary>
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// The ground jump also needs !die. The air jump does not check die, but it needs !ground and
    /// an unused double jump, which landing resets.
    /// </summary>
    public void Jumpp()
    {
        if (ground && activee && !die)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Steps at a quarter of speed in the facing direction: 10 / 4 = 2.5 units per second.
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
    /// Unlike the other skills, this clears activee, locking walking and jumps until the sk1 timer
    /// in Update ends.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            activee = false;
            sk1 = true;
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Sets sk1 like Skill1 but leaves activee on.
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

    public void Skill3()
    {
        if (ground && !hurt)
        {
            t3 = 0;
            sk3 = true;
        }
    }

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
                // Knockback points away from the hitter: standing at x = 5 with the hitter at x =
                // 3 gives (10, 12). One roll in 8 launches; the rest slide back at speed / 2.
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

        // Always sets die with no knockback, and OnTriggerStay2D keeps setting it on every step of
        // contact.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;


        }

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

    /// <summary>
    /// Only wall contacts set or clear dinh: set in the air, cleared on the ground.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving a wall always clears dinh, in the air or not.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
