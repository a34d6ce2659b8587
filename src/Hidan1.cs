/*
 * Runs the player-controlled fighter. Public methods set the move flags and start jumps, attacks
 * and skills, and Update turns the flags into velocity, ages the cooldowns and times out the
 * states. Horizontal control applies only while activee holds and the fighter is not hurt, not die
 * and not dinh. Skill3 clears activee, and after one second takes 9 from the static HealthEne.Mau
 * and restores activee. Hits tagged "danh1", "cau1", "box1" and "bay1" set the hurt flags and
 * knockback, and wall contacts toggle dinh.
 */
using UnityEngine;

public class Hidan1 : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    
    bool R, L;
    /// <summary>
    /// Cleared by Skill3 and set again when sk3 ends. While false, horizontal control and Jumpp do
    /// nothing.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    /// <summary>
    /// Set by Attackk and cleared after attTimer exceeds MaxAttTimer.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform cek1;
    public GameObject skil1;

    public bool sk3;
    public float demSkil3;

    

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
    float ht1;
    float ht2;
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Set by touching a wall while airborne, and blocks horizontal control while set.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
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

    // Update is called once per frame
    void Update()
    {

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();

        // chet follows the shared HealthPla.Mau and stays set once true.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        

        // R and L persist until Move0, so velocity is reapplied every frame. If both are set, L is
        // assigned second and wins. Knockback from a hit survives because hurt or die keeps this
        // block from overwriting it.
        if (activee&&!hurt&&!die&&!dinh)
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
        // Example: with MaxAttTimer 0.3, att stays true for just over 0.3 s. Calling Attackk again
        // meanwhile does not reset attTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // After one second it deals 9 to HealthEne.Mau and hands control back by setting activee.
        if (sk3)
        {
            

            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                activee = true;
                HealthEne.Mau -= 9;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }



        // The drain is 1 health per second over hu1, or 2 per second over hu2. hurt and die clear
        // once neither runs.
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
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruMau();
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
    /// Sends the flags to the Animator before ground is recomputed, so the Animator sees the
    /// previous frame's ground.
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
    /// Faces right through the sign of localScale.x and sets R. L is left as it was, so Move0 is
    /// what clears it.
    /// </summary>
    public void MoveR()
    {
        
        transform.localScale = new Vector3(2.5f, 2.5f, 1f);
        R = true;
    }
    public void MoveL()
    {
        
        transform.localScale = new Vector3(-2.5f, 2.5f, 1f);
        L = true;
    }
    /// <summary>
    /// Clears both flags and zeroes horizontal velocity while keeping the vertical speed.
    /// </summary>
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// The !ground check limits the second jump to the air, giving one extra jump until Update
    /// clears doubleJump on landing.
    /// </summary>
    public void Jumpp()
    {
        if (ground&&activee)
        {

            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!ground&&!doubleJump&&activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Pushes forward at speed/4. Next frame, Update overwrites this velocity if R or L is set and
    /// control is allowed.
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
    /// A skill resets its timer only when it actually fires. A call in the air or while hurt does
    /// nothing and leaves the cooldown ready.
    /// </summary>
    public void Skill1()
    {
        if (ground&&!hurt)
        {
            t1 = 0;
            myanim.SetTrigger("skil1");
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
            
        }
    }

    public void Skill2()
    {
        if (ground&&!hurt)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
        }
    }
    /// <summary>
    /// Needs only ground. By clearing activee it also blocks jumps and horizontal control until sk3
    /// ends.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            activee = false;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each hit sets hurt and a drain flag. Knockback pushes away from the hitter, with a 1-in-8
    /// roll turning it into a launch of 10 sideways and jumpHigh up.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1"&&!sk3)
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll==1)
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

        if (col.tag == "cau1"&&!sk3)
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
        if (col.tag == "box1"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Ignores sk3, so this hit lands during Skill3 as well.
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

    /// <summary>
    /// Keeps hurt2 and die set on every physics step while overlapping a "box1" trigger.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    /// <summary>
    /// Handles non-trigger colliders tagged "cau1", with the same roll and knockback as the trigger
    /// version.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1"&&!sk3)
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

    private void OnCollisionStay2D(Collision2D col)
    {
        // Only wall contacts set or clear dinh: set in the air, cleared on the ground.
        if (col.gameObject.tag == "wall"&&!ground)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall frees horizontal control, whether the fighter is airborne or not.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
