/*
 * Runs a computer-controlled fighter that turns to face the object tagged "ene", attacks when a
 * linecast reaches it, and otherwise picks random moves and three timed skills. Update is the hub:
 * it advances timers, pushes state to the Animator, chooses moves, and counts down the skill and
 * hurt windows. The trigger and collision callbacks only set hurt, die and knockback velocity, and
 * Update resolves those later. The sk flags, the t1–t3 cooldowns and the hurt1/hurt2 timers are
 * shared by all these paths, and an active skill 3 changes how the other skills and most hits
 * behave. Damage is also passed to the static HealthPla, and its Mau value decides chet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SasukePlaa : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    private bool R;
    private bool L;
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
    public bool sk1;
    public float demSkil1;

    public bool sk2;
    public float demSkil2;
    public GameObject skil2;

    public bool sk3;
    public float demSkil3;
    public GameObject Giaapp;
    public float demm;

    public Transform stat;
    public Transform endd,attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// t1–t3 count seconds since each skill last fired; a skill can be picked only once its t
    /// reaches the matching max.
    /// </summary>
    public float t1,t2,t3,max1,max2,max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Lengths in seconds of the light (hurt1) and heavy (hurt2) hurt windows; ht1 and ht2 are the
    /// time spent in each.
    /// </summary>
    public float hu1,hu2;
    float ht1,ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Drains while hurt, but chet is decided only by HealthPla.Mau, not by this field.
    /// </summary>
    public float Mau;
    public float mauMax;
    
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // An object tagged "ene" must exist at start, because Update reads plaa's position every
        // frame to pick a facing.
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // demm stops growing once it reaches 3, and Movve runs only after it passes 3, so the
        // fighter stands still for about three seconds after start.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        
        // chet is set here and never cleared in this class; once it is true, both Movve and
        // attacks stop.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt && demm > 3 && !chet)
        {
            Movve();
        }
        
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new coroutine starts every frame, so each flip lands 0.5 s after the comparison that
        // caused it, and the facing trails plaa's movement by about half a second.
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

        // Sight flags keep their last value while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs every frame while the attack line hits, and att drops at once when it stops
        // hitting, so there is no attack timer here.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Skill 1 lasts 2.5 s; the timer is zeroed whenever the skill is off, so each use gets the
        // full duration.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // skil2 is shown only while skills 2 and 3 overlap, and it is hidden in every frame that
        // skill 2 is off.
        if (sk2)
        {
            if (sk3)
            {
                skil2.SetActive(true);
            }
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            skil2.SetActive(false);
            demSkil2 = 0;
        }
        // Range(1,10) gives 1–9, so each frame of skill 3 has a 1-in-9 chance to replay Giaapp's
        // attack. Speed and jumpHigh are forced to 3 and 0 for the 10 seconds, then to 10 and 12,
        // so inspector values for them are overwritten every frame.
        if (sk3)
        {
            int roll = Random.Range(1, 10);
            if (roll == 3)
            {
                Giaapp.GetComponent<Animator>().Play("attack");
            }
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
        // Light hurt drains Mau by 1 per second for hu1 seconds. When it ends, die keeps its value
        // only if the heavy window is still running.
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
        // Heavy hit drains twice as fast for hu2 seconds. If both hurt1 and hurt2 are set, hurt
        // holds until both have ended.
        if (hurt2)
        {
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
    /// A negative x scale mirrors the sprite; Movve, Attackk and Skill1Effect read its sign to
    /// choose a direction.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.5f, 2.6f, 1);
        
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.5f, 2.6f, 1);
        
    }
    /// <summary>
    /// Runs before ground is recomputed in Update, so the "ground" parameter reflects the previous
    /// frame.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {
        // Range(1,150) yields 1–149 each frame. Rolls 1–10 (about 6.7%) push forward at speed,
        // 11–14 stop if grounded, 80 jumps, and 20, 30 and 40 try skills 1–3 when their cooldowns
        // allow.
        int roll = Random.Range(1,150);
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
            if(roll>10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            if (roll == 20 && t1 >= max1)
            {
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
    public void Jumpp()
    {
        // On the ground both branches run, so the first jump also sets doubleJump, and Update
        // clears it again while still grounded. In the air only the unused second jump fires.
        // Skill 3 blocks both.
        if (ground && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x>0)
        {
            // The attack creeps forward at a quarter of speed, for example 2.5 normally and 0.75
            // during skill 3.
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {

        // t1 resets only when the skill actually fires, so a try made off the ground leaves the
        // cooldown ready. During skill 3, skil1 is spawned at cek1 instead of the dash.
        if (ground && !hurt)
        {
            t1 = 0;
            if (!sk3)
            {
                sk1 = true;
                StartCoroutine(Skill1Effect());
            }
            else
            {
                Instantiate(skil1, cek1.transform.position, Quaternion.identity);
            }
        }
    }
    /// <summary>
    /// The dash comes 0.3 s later and uses the facing and speed of that moment.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
    }
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            sk2 = true;    
        }
    }
    /// <summary>
    /// Only the ground check applies; being hurt does not block skill 3.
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
    /// For danh1 and cau1 hits, Range(1,9) gives 1–8, so a 1 in 8 roll launches the fighter at 10
    /// horizontally and jumpHigh vertically, and any other roll pushes it 5 flat. The push is
    /// always away from the collider's x. During skill 3 no hurt or die is set but the knockback
    /// still applies, and because jumpHigh is 0 then, the launch is flat.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }
        }


        ///////////////////////////////////////////////////////////////////////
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

            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(5, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-5, 0);
            }
        }


        // A box1 hit sets a heavy hurt and die with no knockback, and OnTriggerStay2D repeats this
        // every physics step while the two overlap.
        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        
        // bay1 ignores skill 3 and always launches the fighter.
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
        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// Unlike the cau1 trigger, this contact skips the knockback as well as the hurt during skill
    /// 3.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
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
            else if (transform.position.x > col.transform.position.x)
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
