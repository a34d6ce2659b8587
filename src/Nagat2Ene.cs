/*
 * Runs a computer-controlled fighter with the same movement, skill, hurt and knockback rules as
 * the player script, but it chooses its own actions. Three seconds after start, Update lets Movve
 * roll a random number each frame to run, stop, jump or fire a skill when its cooldown allows.
 * Update also turns the fighter toward the object tagged pla after a half-second delay, and
 * attacks whenever a linecast toward attt hits the mas layers. Callbacks on the danh, cau, box and
 * bay tags start hurt periods and knockdowns that drain Mau in Update, and Animm sends all the
 * flags to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Nagat2Ene : MonoBehaviour {


    private Rigidbody2D mybody;
    private Animator myanim;

    public GameObject khoi1, khoi2;
    /// <summary>
    /// Found by the tag pla in Start; facing, the Skill3 range check and Dauu all measure against
    /// this object's x position.
    /// </summary>
    public GameObject plaa;

    private bool R, L;
    public float speed;
    public float jumpHigh;
    public bool ground, doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;

    public GameObject skil1;
    public Transform cek1, cek3;
    public GameObject skil2, skil3;
    public bool sk1, sk3;
    public float demSkil1, demSkil3;

    /// <summary>
    /// stat is the start point of both linecasts; endd ends the sight line and attt ends the attack
    /// line.
    /// </summary>
    public Transform stat, endd,attt;
    public bool sight,sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Seconds since Start, which stop growing once they reach 3; Movve is held back until demm is
    /// above 3.
    /// </summary>
    public float demm;

    public float t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die, chet;
    

    public float Mau,mauMax;


    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();

        // chet comes from HealthEne.Mau rather than this object's Mau, and once set it stops both
        // Movve and attacks for good.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // AI decisions are skipped while hurt, during a skill animation, before the start delay
        // ends, or after chet. Movve sees ground and att from the previous frame, because both are
        // updated below.
        if (!hurt && !sk1 && !sk3 && demm > 3 && !chet)
        {
           
            Movve();
        }

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new coroutine starts every frame and applies its facing 0.5 seconds later, so the
        // fighter turns toward where the player was half a second ago. For example, if the player
        // crosses over at time 2.0, the scale flips at about 2.5.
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
        // While hurt, both linecasts are skipped, and sight and sightAtt keep their last values.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // att is recomputed every frame from sightAtt instead of being counted down by attTimer,
        // and each frame with the target in line repeats the quarter-speed lunge.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Mau drains at one per second during hurt1 and two per second during hurt2, and the
        // matching HealthEne method is called on each such frame. Finishing one period keeps hurt
        // and die only if the other period is still running.
        if (hurt1)
        {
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
        if (hurt2)
        {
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
    /// Facing is the sign of localScale.x, which Movve and Attackk read to choose their direction.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.5f, 2.5f,  1);
    }

    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.5f, 2.5f, 1);
    }

    private void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {

        // roll is 1..149, and each band sets the chance of one action per frame. Example: 1..10 runs
        // (10 in 149), 11..14 stops if grounded, 80 jumps, 21..24 Skill1, 31..37 Skill2, 41..44
        // Skill3. Other values keep the current motion.
        int roll = Random.Range(1, 150);
        // The bands do not overlap, so at most one action fires per frame, and none fires while
        // att is set.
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

            if (roll == 80)
            {
                Jumpp();
            }

            // The skill bands also need their cooldown: t1, t2 or t3 must have reached max1, max2
            // or max3 seconds since the last use.
            if (roll > 20 && roll < 25 && t1 >= max1)
            {

                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll > 30 && roll < 38 && t2 >= max2)
            {
                Skill2();
            }

            if (roll > 40 && roll < 45)
            {
                // Skill3 is tried only when the player is less than 8 units away horizontally, and
                // horizontal velocity is zeroed first so the fighter stands still for it.
                if (Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8 && t3 >= max3)
                {

                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }

    }

    /// <summary>
    /// Unlike the player's version, a grounded call with doubleJump false runs both branches: it
    /// sets the same velocity twice and marks doubleJump. An airborne call with doubleJump already
    /// set does nothing.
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

    /// <summary>
    /// Skill1 checks only hurt, not ground; the cooldown is enforced by Movve before calling it.
    /// </summary>
    public void Skill1()
    {
        if (!hurt)
        {
            
            sk1 = true;
            t1 = 0;
            Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);

        }
    }
    /// <summary>
    /// Skill2 also refuses to fire during an attack, and it raises sk3 like Skill3.
    /// </summary>
    public void Skill2()
    {
        if (ground && !att && !hurt)
        {
            sk3 = true;
            t2 = 0;
            Instantiate(khoi2, transform.position, Quaternion.identity);
            Instantiate(skil2, transform.position, Quaternion.identity);

        }
    }

    public void Skill3()
    {
        if (!hurt && ground)
        {
            sk3 = true;
            t3 = 0;
            StartCoroutine(Skill3Effect());

        }
    }

    /// <summary>
    /// cek3's position is read again after the 0.1 second wait, so skil3 spawns where cek3 is at
    /// that moment.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        Instantiate(khoi2, cek3.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Uses the same one-in-eight knockdown roll as a hit, but pushes away from the player's
    /// position and sets no hurt flag. For example, roll 1 with the fighter at x 5 and the player
    /// at x 3 gives velocity (speed, jumpHigh).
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
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        else
        {
            if (transform.position.x > plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {



        // roll is 1..8 because the int upper bound is excluded. A roll of 1 knocks down and
        // launches away at full speed and jumpHigh; any other value pushes away at half speed with
        // vertical velocity zeroed.
        if (col.tag == "danh")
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
        // box starts a hurt2 period and a knockdown without touching velocity, and OnTriggerStay2D
        // keeps setting it again while the fighter is inside.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay always knocks down, with a fixed horizontal launch of 10.
        if (col.tag == "bay")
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
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }


    /// <summary>
    /// Handles cau arriving as a solid collider, with the same roll and knockback as the trigger
    /// case.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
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

    /// <summary>
    /// Contact with cau is handled on every physics step it lasts, so the knockdown roll repeats
    /// each step and hurt2 keeps restarting. Over 10 steps, the chance of at least one knockdown is
    /// 1 - (7/8)^10, about 74 percent.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
