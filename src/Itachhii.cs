/*
 * Drives a fighter whose actions are started from outside through public methods such as MoveR,
 * MoveL, Move0, Jumpp, Attackk and Skill1 to Skill3, which only set flags, spawn prefabs or set
 * velocity. Update turns those flags into movement, runs the attack, skill 3 and hurt timers, and
 * drains Mau while a hurt state runs. Trigger and collision callbacks set hurt1, hurt2 and die and
 * knock the body away from the hit, with skill 3 blocking most hits. Animm copies the flags into
 * Animator parameters at the start of every Update, so the animation shows the state left by the
 * previous frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Itachhii : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    public GameObject Giap;

    /// <summary>
    /// R and L hold the walk direction between frames. MoveR or MoveL sets one, Move0 clears both,
    /// and Update applies it each frame.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// activee gates walking and jumping. Skill2 clears it for 0.3 seconds while its effect is
    /// pending.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;

    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;

    public float attTimer;
    public float MaxAttTimer;

    public Transform cek1;
    public GameObject skil1;

    public Transform cek2;
    public GameObject skil2;
    /// <summary>
    /// sk3 lasts while demSkil3 counts up to 10 seconds. During it speed is 3, jumping is off and
    /// most hits are ignored.
    /// </summary>
    public bool sk3;
    public float demSkil3;

    /// <summary>
    /// t1 to t3 count seconds since the matching skill last fired, and Skill1, Skill2 and Skill3
    /// reset them to zero.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt1 drains Mau at 1 per second and hurt2 at 2 per second, each for hu1 or hu2 seconds
    /// counted in ht1 or ht2. hurt stays true while either runs and blocks walking.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    /// <summary>
    /// die marks a knockdown that also blocks walking. chet is set once HealthPla.Mau drops to 0 or
    /// below.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;

    public bool dinh;

    /// <summary>
    /// Health starts full and the skill timers start at zero. The Rigidbody2D and Animator are
    /// taken from this object, and Update uses both every frame.
    /// </summary>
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

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // A collider on layers las within 0.1 units of cek counts as standing. The returned
        // Collider2D converts to true when it is not null.
        ground = Physics2D.OverlapCircle(cek.transform.position, .1f, las);

        // Walking sets only x velocity and keeps y, so it does not cancel a jump or fall. If both
        // R and L are set, L wins because it is applied last.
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

        // Touching ground re-arms the air jump used by Jumpp.
        if (ground)
        {
            doubleJump = false;
        }

        // att stays true until attTimer passes MaxAttTimer, so one Attackk call holds the Animator
        // attack flag for that long.
        if (att)
        {
            attTimer += Time.deltaTime;

            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // These lines write speed and jumpHigh every frame, so Inspector values are replaced: 3
        // and 0 during skill 3, and 10 and 12 otherwise. Skill 3 ends once demSkil3 exceeds 10
        // seconds.
        if (sk3)
        {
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

        // Worked example: with hu1 at 0.5, a danh1 hit drains about 0.5 Mau over half a second.
        // When it ends, die and hurt keep their value only if hurt2 is still running, so
        // overlapping hits keep the fighter down until the later one finishes.
        if (hurt1)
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
        if (hurt2)
        {
            // hurt2 drains at twice the rate and calls HealthPla.TruNhiuMau instead of TruMau.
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
    /// speed takes the absolute x velocity, so walking either way gives the same positive value.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// The sign of localScale.x is the facing direction that Attackk reads. The magnitude of 3
    /// keeps the sprite size.
    /// </summary>
    public void MoveR()
    {
        transform.localScale = new Vector3(3f, 3f, 1);
        R = true;
    }

    public void MoveL()
    {
        transform.localScale = new Vector3(-3f, 3f, 1);
        L = true;
    }

    /// <summary>
    /// Move0 zeroes x velocity at once, because Update stops writing x when both flags are clear.
    /// </summary>
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// A ground jump sets y velocity to jumpHigh, and in the air one more jump is allowed until
    /// Update sees ground again. During skill 3 jumpHigh is 0, so both branches only stop vertical
    /// motion.
    /// </summary>
    public void Jumpp()
    {

        if (ground && activee)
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
    /// Attackk lunges at a quarter of speed toward the facing side: 2.5 at speed 10, or 0.75 during
    /// skill 3. It also plays the attack state on Giap when that object is active.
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

        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("attack");
        }
    }

    /// <summary>
    /// Skill1 spawns skil1 at cek1 only while grounded and not hurt. It does not compare t1 with
    /// max1 itself.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Skill2 clears activee right away, so walking and jumping stop until Skill2Effect spawns
    /// skil2 at cek2 0.3 seconds later and sets activee again.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            activee = false;
            myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }
    }

    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.3f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        activee = true;
    }

    /// <summary>
    /// Skill3 needs only ground. Update then holds sk3 for 10 seconds.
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
    /// A danh1 hit starts hurt1 and a cau1 hit starts hurt2, unless skill 3 is active. On a
    /// knockdown roll the fighter is launched at 10 units per second away from the hit with
    /// jumpHigh upward; otherwise it slides back at 5. The knockback runs even during skill 3, when
    /// jumpHigh is 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // Random.Range(1, 9) returns 1 to 8 because the int upper bound is excluded, so roll 1
            // has a 1 in 8 chance.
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
        if (col.tag == "cau1")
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

        // box1 sets hurt2 and die without knockback. OnTriggerStay2D repeats this each frame of
        // overlap, so hurt2 is set again right after it ends and the drain goes on while the
        // fighter stays inside.
        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay1 always knocks the fighter down and launches it, even during skill 3.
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
    void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
    }

    /// <summary>
    /// This handles a cau1 hit on a solid collider the same way as the trigger case, except that
    /// skill 3 blocks the knockback here too.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" && !sk3)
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

    /// <summary>
    /// dinh blocks horizontal input while the fighter touches a wall in the air, so air control
    /// cannot push into it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
    /// Leaving a wall clears dinh. Touching a wall while grounded clears it in OnCollisionStay2D.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
