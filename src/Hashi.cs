/*
 * Drives a player character from UI calls. MoveR, MoveL and Move0 set direction flags that Update
 * turns into horizontal velocity each frame, while Jumpp, Attackk and Skill1 to Skill3 act at
 * once. Update also advances the cooldown clocks t1 to t3 that HashiControll reads, times the att,
 * sk2 and sk3 states, and drains Mau while hurt1 or hurt2 run. Trigger and collision callbacks set
 * the hurt flags and knockback by tag. sk2 blocks every damage callback, and sk3 blocks most of
 * the hurt and die flags. Animm copies the state to the Animator each frame.
 */
using UnityEngine;

public class Hashi : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Giap's Animator mirrors sk2 and plays "attack" on Attackk while Giap is active; Phatt is
    /// shown only while sk2 runs.
    /// </summary>
    public GameObject Giap,Phatt;
    /// <summary>
    /// R and L are set by MoveR and MoveL and cleared only together by Move0; if both are set, L's
    /// velocity is written last and wins.
    /// </summary>
    private bool R, L;
    /// <summary>
    /// Update's steering and Jumpp both require activee; Start sets it true.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Recomputed each Update from a 0.1-radius circle at cek against layers las; Jumpp and the
    /// skills read this cached value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once the air jump is spent; cleared on every frame that ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject skil1, skil2;
    public bool sk2, sk3;
    public float demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 grow by frame time from 0 and are reset when the matching skill fires;
    /// HashiControll compares them with max1 to max3 to show ready buttons, and Hashi itself does
    /// not check them before firing.
    /// </summary>
    public float t1, t2,t3,max1,max2,max3;
    /// <summary>
    /// hurt blocks steering, Skill1 and Skill2; hurt1 and hurt2 are independent drain timers
    /// lasting hu1 and hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// chet latches true once HealthPla.Mau is 0 or below; nothing here clears it.
    /// </summary>
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// Set by touching a wall while airborne; while true, Update skips R and L steering.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;

     
        // The clocks start at 0, so every skill button stays hidden until its max time has passed.
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The clocks run every frame whatever the state, so cooldowns keep counting while hurt or
        // during a skill.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // ground is sampled after Animm, so the Animator receives the previous frame's value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Velocity is written only while a direction flag is held; with neither set, x velocity
        // keeps whatever physics or a knockback left.
        if (activee && !hurt && !die && !dinh )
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
            // The test is strictly greater, so with MaxAttTimer 0.5 at 60 fps att clears after
            // about 31 frames.
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // sk2 forces speed 3 and jumpHigh 0 every frame for just over 6 s, then writes fixed
        // values 12 and 10, not any earlier ones.
        if (sk2)
        {
            Phatt.SetActive(true);
            speed = 3;jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 6f)
            {
                Phatt.SetActive(false);
                jumpHigh = 12; speed = 10;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            // Resetting while idle gives each sk2 run a fresh 6-second count.
            demSkil2 = 0;
        }

        // Same slowdown as sk2 but for 10 s; while sk3 holds, OnTriggerEnter2D skips the hurt
        // flags for danh1, cau1 and box1 and the die flag on a launch roll.
        if (sk3)
        {
            
            speed = 3; jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f)
            {
               
                jumpHigh = 12; speed = 10;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }



        if (hurt1)
        {
         
            // Mau falls by 1 per second, and HealthPla.TruMau is called every frame, for hu1
            // seconds.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // When one timer ends, hurt and die stay true only if the other timer is still
                // running, so the hurt state lasts until the later of the two expires.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }

        }
        if (hurt2)
        {
            // Twice hurt1's rate: for example, hu2 of 1 s removes about 2 from Mau.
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
    void Animm()
    {
        // Parameters are looked up by name, so these strings must match the controller's
        // parameters.
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        Giap.GetComponent<Animator>().SetBool("skil2", sk2);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);

        // Absolute value, so the run animation ignores direction.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    public void MoveR()
    {
        // Facing is the sign of x scale (±2.5); Attackk reads that sign to choose its lunge
        // direction.
        transform.localScale = new Vector3(2.5f, 2.5f, 1f);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.5f, 2.5f, 1f);
        L = true;
    }
    public void Move0()
    {
        R = false;
        L = false;
        // Stops horizontal motion at once and keeps vertical speed.
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void Jumpp()
    {
        // Both branches read ground cached by Update, which does not change during this call, so
        // at most one branch runs: a ground jump, or a single air jump until ground clears
        // doubleJump.
        if (ground && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if ((!ground && !doubleJump) && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        att = true;
        // The lunge is a quarter of speed in the facing direction: speed 10 gives 2.5. Update's
        // steering may overwrite it on the next frame.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("attack");
        }
    }

    public void Skill1()
    {
        if (ground && !hurt)
        {
            // t1 is reset only when the spawn happens; z is forced to 1.
            t1 = 0;
            Instantiate(skil1, new Vector3(transform.position.x, transform.position.y,1), Quaternion.identity);
        }
    }
    public void Skill2()
    {
        // Without sk3, skil2 spawns at the fixed world point (0, -4.4, -2); during sk3 it starts
        // sk2 instead, which Update runs for 6 s.
        if (ground && !hurt)
        {
            if (!sk3)
            {
                t2 = 0;
                Instantiate(skil2, new Vector3(0, -4.4f, -2), Quaternion.identity); 
            }
            else
            {
                
                t2 = 0;
                sk2 = true;
                Phatt.SetActive(true);
            }
        }

    }
    public void Skill3()
    {
        // Only ground is required; unlike Skill1 and Skill2, a hurt character can still start sk3.
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // While sk2 is active every tag below is ignored.
        if (!sk2)
        {
            if (col.tag == "danh1")
            {
                if (!sk3)
                {
                    // danh1 plays the sound and starts hurt1 unless sk3; knockback still applies
                    // during sk3.
                    GetComponent<AudioSource>().Play();
                    hurt = true;
                    hurt1 = true;
                }
                // roll in 1..8 gives a 1 in 8 chance of a launch; otherwise the push is a fixed 5
                // sideways with vertical speed set to 0.
                int roll = Random.Range(1, 9);
                if (roll == 1)
                {
                    if (!sk3)
                    {
                        die = true;
                    }
                    // The else-if covers the <= case, so exactly one branch runs and the push is
                    // always away from col; equal x pushes left.
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(10, jumpHigh);
                    }
                    else if (transform.position.x <= col.transform.position.x)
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
                    else if (transform.position.x <= col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(-5, 0);
                    }
                }
            }

            // Same as danh1 but starts the double-rate hurt2 and plays no sound.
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
                    else if (transform.position.x <= col.transform.position.x)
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
                    else if (transform.position.x <= col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(-5, 0);
                    }
                }
            }
            // box1 sets die and hurt2 with no knockback; OnTriggerStay2D repeats this on every
            // step of overlap.
            if (col.tag == "box1" && !sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
            // bay1 sets die and hurt1 and always launches away at 10 sideways and jumpHigh upward,
            // with no roll.
            if (col.tag == "bay1")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else if (transform.position.x <= col.transform.position.x)
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Re-setting hurt2 does not reset ht2, so a long overlap lets the timer expire and then
        // starts it again on the next stay.
        if (!sk2 && col.tag == "box1"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        if (!sk2)
        {
            // A solid cau1 body gets the same 1-in-8 launch roll as the trigger, but only when
            // neither sk2 nor sk3 holds.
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
                    else if (transform.position.x <= col.transform.position.x)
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
                    else if (transform.position.x <= col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(-5, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// dinh updates on each wall contact's stay callback: set in the air, cleared on the ground.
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

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            // Leaving any wall clears dinh, so steering resumes.
            dinh = false;

        }
    }
}
