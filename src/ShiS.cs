/*
 * Runs a player-steered 2D character. Public methods such as MoveR, Jumpp, Attackk and the Skill
 * methods only set flags or velocities, and Update turns those flags into movement, timers and
 * damage each frame. Flags set by the physics callbacks (hurt, hurt1, hurt2, die) and by the
 * skills (sk1, sk3, activee) are read back in Update and pushed to the Animator by Animm. The
 * ground value refreshed in Update is also read by Jumpp, the Skill methods and the wall callback.
 * chet follows HealthPla rather than this object's own Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShiS : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject Giap;

    /// <summary>
    /// Direction flags set by MoveR and MoveL and cleared together only by Move0. If both are set,
    /// the L branch in Update runs second and wins.
    /// </summary>
    private bool R, L;

    /// <summary>
    /// When false, steering and Jumpp are blocked. Skill2 clears it, and it is set back to true
    /// when Skill2Effect ends and when an sk1 phase ends.
    /// </summary>
    public bool activee;

    public float speed, jumpHigh;
    public bool ground, doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;

    // skill
    public Transform cek2;
    public GameObject skil2, skil1;
    public bool sk1, sk3;
    public float demSkil1, demSkil3;
    /// <summary>
    /// t1, t2 and t3 count the seconds since Skill1, Skill2 and Skill3 last started. Only those
    /// methods reset them.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    /// <summary>
    /// Time spent so far in the current hurt1 and hurt2 phases, compared against hu1 and hu2.
    /// </summary>
    private float ht1, ht2;

    public bool die;
    public bool chet;

    // hp
    public float Mau, mauMax;

    //Tường
    public bool dinh;

    private void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;

        // Both components must be on this object, because Update, Animm and the move methods use
        // them with no null check.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        activee = true;
    }





    private void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();

        // Nothing here sets chet back to false.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }


        // Checks a 0.1-unit circle at cek against the layers in las. Because ground is refreshed
        // only here, input arriving between frames sees this frame's value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // While a direction is held, horizontal velocity is rewritten every frame. Hits during sk3
        // do not set hurt, so a held direction overrides their push on the next frame.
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
        // Resetting on landing gives Jumpp one more air jump.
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

        // skil1 is visible only while sk3 is also active. sk1 lasts just over 2 seconds and then
        // sets activee back to true.
        if (sk1) // animation
        {
            skil1.SetActive(sk3);

            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
                activee = true;
            }
        }
        else
        {
            skil1.SetActive(false);
            demSkil1 = 0;
        }

        // These lines overwrite the inspector's speed and jumpHigh every frame: 3 and 0 during the
        // 10-second sk3 phase, and 10 and 12 otherwise.
        if (sk3) // animation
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

        // Mau drains at 1 per second for about hu1 seconds, so hu1 = 2 costs about 2 Mau.
        // HealthPla.TruMau is called on every frame of the phase.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending the last damage phase also ends the knockdown and clears hurt.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // This drain runs at twice the rate, so hu2 = 1.5 costs about 3 Mau. If both phases
        // overlap, the first one to end leaves hurt and die set as long as the other phase is
        // still running.
        if (hurt2)
        {
            Mau -= (2 * Time.deltaTime);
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
    /// Animm is called before this frame's ground and timer updates, so the Animator receives the
    /// state from the previous frame plus any changes made by callbacks since then.
    /// </summary>
    private void Animm()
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






    /// <summary>
    /// Facing is stored in the sign of localScale.x, which Attackk reads to choose its lunge
    /// direction.
    /// </summary>
    public void MoveR()
    {
        transform.localScale = new Vector3(2.5f, 2.5f, 1);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.5f, 2.5f, 1);
        L = true;
    }
    /// <summary>
    /// Zeroes horizontal speed immediately and keeps vertical speed.
    /// </summary>
    public void Move0()
    {
        R = false; L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }






    /// <summary>
    /// From the ground, the first branch jumps and the second is skipped because ground is still
    /// true. In the air, one extra jump is allowed until landing resets doubleJump. During sk3
    /// jumpHigh is 0, so neither jump lifts the character.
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
    /// Lunges in the facing direction at a quarter of speed: 10 / 4 = 2.5 normally, or 0.75 during
    /// sk3. A held direction overwrites this on the next Update.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4 , mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4 , mybody.velocity.y);
        }
        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("attack");
        }
    }






    /// <summary>
    /// Works only from the ground and only when not hurt. The effect and its 2-second timer are
    /// handled in Update.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Input stays locked through activee until Skill2Effect finishes, about 0.4 seconds later.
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
    /// <summary>
    /// Spawns four skil2 copies 0.1 s apart, each at cek2's position at the moment it spawns.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        activee = true;
    }
    /// <summary>
    /// Unlike Skill1 and Skill2, there is no hurt check here.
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
    /// danh1 and bay1 start hurt1, while cau1 and box1 start hurt2. All pushes are directed away
    /// from the other object's x position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            if (!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }


            // Integer Random.Range excludes the upper bound, so 1 to 8 are possible and a
            // knockdown happens one time in eight. The push is still applied under sk3, where
            // jumpHigh is 0, so the launch is flat.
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



        if (col.tag == "cau1" )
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
        
        
        
        
        // box1 applies no push. OnTriggerStay2D repeats these flags on every physics step, so
        // hurt2 restarts as soon as it ends for as long as the overlap lasts.
        if (col.tag == "box1" )
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }  
        // bay1 ignores sk3: it always sets hurt1 and die and launches the character.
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
        if (col.tag == "box1" )
        {
            if (!sk3)
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
        }
  
    }
    /// <summary>
    /// This is the solid-contact form of the cau1 hit. Here the whole block, including the push, is
    /// skipped under sk3.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" )
        {
            if (!sk3)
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

    }
    /// <summary>
    /// Marks the hero as stuck only while touching a wall in the air; a wall contact on the ground,
    /// or leaving the wall, clears it so steering returns.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col) //động Tường 
    {
        // dinh only stops the held-direction writes in Update. Jumpp and Attackk can still change
        // velocity while it is set.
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
            dinh = false;
        }
    }

}
