/*
 * Drives a 2D fighter from button calls and physics contacts. MoveR, MoveL, Move0, Jumpp, Attackk
 * and Skill1 to Skill3 only set flags, velocities and facing. Update then advances the timers each
 * frame, applies steering, and ends attacks, skills and hurt states, while Animm copies the flags
 * into Animator parameters. Contact handlers for tagged colliders start hurt states, sometimes a
 * knockdown, and push the body away from the hitter. Skill3 swaps the Animator controller to
 * ani[1], and Update swaps it back to ani[0].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jiraiyya : MonoBehaviour
{
    //chuyển anim
    public RuntimeAnimatorController[] ani;

    // animm va move
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Held-direction flags, set by MoveR and MoveL and cleared together by Move0; if both are set,
    /// Update writes L's velocity last, so left wins.
    /// </summary>
    bool R, L;
    /// <summary>
    /// Gates steering and jumping; in this class it is set true in Start and never cleared.
    /// </summary>
    public bool activee;
    public float speed, jumpHigh;
    /// <summary>
    /// Recomputed every frame by an overlap circle of radius 0.1 at cek against the las layers.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once the air jump has been used; landing clears it.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    //danh
    public bool att;
    public float attTimer, MaxAttTimer;

    //skills
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each active skill; each is zeroed on every frame its flag is false, so a
    /// skill always starts counting from zero.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    public GameObject skil1, skil2, skil3;
    /// <summary>
    /// tN is seconds since skill N was last started; only the skill methods reset it, and it grows
    /// without limit otherwise.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    //hurt
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Durations in seconds of the hurt1 and hurt2 states; the private ht1 and ht2 count up toward
    /// them.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;

    //die
    public bool die, chet;

    //máu
    public float Mau, mauMax;

    //dinh
    public bool dinh;


    // Start is called before the first frame update
    void Start()
    {
        // Local Mau starts full and hurt states drain it, but chet is judged from HealthPla.Mau
        // instead.
        Mau = mauMax;

        // t1..t3 count up from zero, so every skill starts on cooldown until tN reaches its maxN;
        // JiraiyaControll reads them to show ready buttons.
        t1 = 0; t2 = 0; t3 = 0;

        // Both components must be on this object, because Update and every action method use them.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;


    }

    /// <summary>
    /// Animm runs before ground is recomputed, so the Animator receives the previous frame's ground
    /// value.
    /// </summary>
    void Update()
    {
        // Cooldown clocks advance in every state, including while hurt or knocked down.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        // chết
        if (HealthPla.Mau <= 0)
        {
            // chet is only set here and is never cleared in this class.
            chet = true;
        }

        // chạm đất
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // di chuyển
        if (!hurt && activee && !die && !dinh)
        {

            // Steering overwrites only x, so once hurt, die and dinh are all false, a held
            // direction replaces any knockback x velocity.
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }

            if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }

        }

        // nhay 
        if (ground)
        {
            doubleJump = false;
        }

        // đánh
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0; att = false;
            }
        }


        //---------------------------- skills ------------------------ //


        //skill 1
        if (sk1)
        {

            demSkil1 += Time.deltaTime;

            // Under skill 3, skill 1 lasts 2.5 s instead of 1.5 s, which covers the leap variant
            // started in Skill1.
            if (!sk3)
            {

                if (demSkil1 > 1.5f)
                {
                    demSkil1 = 0;
                    sk1 = false;

                }
            }
            else
            {
                if (demSkil1 > 2.5f)
                {
                    demSkil1 = 0;
                    sk1 = false;

                }
            }
        }
        else { demSkil1 = 0; }

        //skill 2
        if (sk2)
        {

            demSkil2 += Time.deltaTime;

            // Skill 2 likewise lasts 3 s under skill 3 and 2 s otherwise.
            if (!sk3)
            {
                if (demSkil2 > 2)
                {
                    demSkil2 = 0;
                    sk2 = false;

                }
            }
            else
            {
                if (demSkil2 > 3)
                {
                    demSkil2 = 0;
                    sk2 = false;

                }
            }
        }
        else { demSkil2 = 0; }

        //skill 3
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            // After 12 s, skill 3 still waits for a frame with no skill 1, skill 2 or attack
            // running, so a busy fighter keeps the powered form longer.
            if (demSkil3 > 12 && !sk1 && !sk2 && !att)
            {
                demSkil3 = 0;
                skil1.SetActive(false);
                skil2.SetActive(false);
                myanim.runtimeAnimatorController = ani[0];
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }

        //hurt
        if (hurt1)
        {
            // hurt1 drains 1 Mau per second and calls HealthPla.TruMau every frame; for example,
            // hu1 = 0.5 costs about 0.5 Mau.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending the last hurt state also clears die, so a knockdown lasts only as long as
                // the hurt timers.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;

            }
        }


        //hurt 2
        if (hurt2)
        {
            // hurt2 drains 2 per second, so with both states active Mau falls 3 per second.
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
    /// Both controllers in ani are driven through these same parameter names.
    /// </summary>
    void Animm()
    {

        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        // The absolute value makes the run parameter the same for both directions.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

    // di chuyển qua phải
    public void MoveR()
    {
        // Facing is encoded in the sign of localScale.x; Attackk, Skill1 and Skill1Effect read that sign
        // to choose direction.
        transform.localScale = new Vector3(2.5f, 2.6f, 1);

        R = true;
    }

    //qua trái
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.5f, 2.6f, 1);

        L = true;
    }

    // đứng im
    public void Move0()
    {
        // Stopping clears both flags and zeroes x at once, keeping the vertical velocity.
        R = false; L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    //nhảy
    public void Jumpp()
    {
        // ground is the value from the last Update, so one call on the ground takes only the first
        // branch; in the air the second branch works once until landing.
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

    //đánh
    public void Attackk()
    {
        att = true;

        // Lunges at a quarter of speed toward the facing; held steering in the next Update
        // overwrites this.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }

    //kỹ năng 1
    public void Skill1()
    {
        // Skill 1 needs ground, no hurt and no skill 2; a repeat call restarts t1 even while sk1
        // runs.
        if (ground && !hurt && !sk2)
        {
            t1 = 0;
            if (!sk3)
            {
                sk1 = true;
                StartCoroutine(Skill1Effect());
            }

            else
            {
                // Under skill 3 it becomes an upward leap of 18 with half speed forward instead of
                // a delayed dash.
                sk1 = true; if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed / 2, 18f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 18f);
                }

            }
        }
    }

    /// <summary>
    /// Runs once after 0.3 s and sets full speed toward the facing at that moment, without
    /// rechecking any state.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);

        }
    }

    //kỹ năng 2
    //vừa đi vừa nhả 2s
    public void Skill2()
    {
        // Skill 2 needs ground, no hurt and no skill 1, and only raises sk2 for Update to time.
        if (ground && !hurt && !sk1)
        {
            t2 = 0;
            sk2 = true;

        }
    }

    //kỹ năng 3
    //xuất hiện bom to, 12s
    public void Skill3()
    {
        // Skill 3 is blocked while skill 1 or 2 runs, but not while hurt; it spawns skil3 at the
        // ground-check point.
        if (ground && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
            Instantiate(skil3, cek.transform.position, Quaternion.identity);
            myanim.runtimeAnimatorController = ani[1];
        }
    }

    /// <summary>
    /// danh1 and bay1 start hurt1, and cau1 and box1 start hurt2; both states can run at once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        //bị đánh
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so roll is 1..8 and a knockdown
            // happens 1 time in 8.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Knockback points away from the hitter by comparing x: a knockdown launches at
                // full speed and jumpHigh, and a normal hit pushes at half speed with zero
                // vertical velocity.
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

        // bị cầu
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

        //bị đấm
        if (col.tag == "box1")
        {
            // box1 always knocks down, without a roll and without knockback.
            hurt = true;
            hurt2 = true;
            die = true;
        }

        //bị bay
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // bay1 always knocks down and launches with a fixed horizontal 10, independent of
            // speed.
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
    /// Re-raises hurt2 and die every physics step inside box1, so the state restarts after hu2 for
    /// as long as the overlap lasts.
    /// </summary>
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
    /// Solid cau1 bodies get the same handling as the cau1 trigger.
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
    /// Repeats every physics step of contact, so each step while touching cau1 brings a new 1-in-8
    /// roll and a new push.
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

        //check có bị dính vào tường, trần nhà k
        if (col.gameObject.tag == "wall" && !ground)
        {
            // Touching a wall while airborne sets dinh, which stops steering in Update; landing or
            // leaving the wall clears it.
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        //check có bị dính vào tường, trần nhà k
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }



}
