/*
 * Runs a computer-controlled fighter with the same movement, skill and damage machinery as Kakuz,
 * aimed at the object tagged "pla". After a 3-second start delay, Update calls Movve, which rolls
 * a random number each frame to walk, stop, jump or fire a skill. Meanwhile the fighter turns
 * toward the target through delayed coroutines and attacks whenever a linecast from stat to attt
 * meets a collider on mas. Hit callbacks read the tags danh, cau, box and bay to open the hurt
 * windows, set die and knock the body back, and Dauu applies the same knockback relative to the
 * target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakuzuEne : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject khoi1;
    public GameObject plaa;
    private bool R, L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject skil1;
    public Transform cek1;
    public Transform cek2;
    public Transform cek3;
    public GameObject skil2;
    public GameObject skil3;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Start and end points for two linecasts from stat: toward endd for sight and toward attt for
    /// sightAtt.
    /// </summary>
    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Seconds since start, counted up to 3 and then left alone; Movve runs only once it exceeds 3.
    /// </summary>
    public float demm;
    public float t1,t2,t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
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
        // The target is looked up once by tag; Update and Movve read its position every frame.
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve is skipped while hurt, while any skill flag is up, before the start delay and
        // after chet, so a skill freezes the random choices for about one second.
        if (!hurt&&!sk1 && !sk3 && !sk2 && demm > 3&&!chet)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, .1f, las);
        // A new coroutine starts every frame and each one flips the scale 0.5 s later, so facing
        // follows where the target was half a second ago. After the target crosses to the right,
        // TurnLeft coroutines already started keep turning left until they run out, about 0.5 s
        // later.
        if(transform.position.x>plaa.transform.position.x)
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
        
        // Sight values keep their last results while hurt; no attack runs while hurt or dead.
        if(!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            // RaycastHit2D converts to true when the linecast hits a collider on the mas layers.
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk is called every frame the attack line hits, keeping att up; the moment it
        // misses, att clears, without using attTimer.
        if(sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Same one-second skill flags as Kakuz; they also block Movve through the check above.
        if(sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1>1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }else
        {
            demSkil1 = 0;
        }
        if(sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }else
        {
            demSkil2 = 0;
        }
        if(sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }else
        {
            demSkil3 = 0;
        }
        // Same hurt windows as Kakuz, reporting through HealthEne.TruMau and, for hurt2,
        // HealthEne.TruNhiuMau. When ht1 passes hu1, hurt and die are kept only if hurt2 is still
        // open.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if(ht1>hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if(hurt2)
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
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.7f,2.7f,1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.7f,2.7f,1);
    }
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Random.Range(1, 150) gives 1 to 149, and the bands do not overlap: 1–10 walk in the facing
    /// direction, 11–14 stop if grounded, 21–24 Skill1, 31–37 Skill2, 41–44 Skill3 and 80 jump.
    /// Every other roll leaves velocity as it is. At 60 frames per second the walk band hits about
    /// 4 times a second (60 × 10 / 149).
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 150);
        if(!hurt&&!att)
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
            // The cooldown is checked here against max1, and the fighter stops before Skill1 is
            // called.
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
                // Skill3 is reserved for a target within 8 units horizontally, on top of its
                // cooldown.
                if (Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8 && t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }     
    }
    /// <summary>
    /// The second branch does not test ground, so a grounded call runs both and uses up doubleJump;
    /// a later call has no effect until landing resets it.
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
    /// <summary>
    /// No timer here: att is held or cleared by Update's sight check.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            sk1 = true;
            Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        }
    }
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            // Marks sk3, which blocks Movve for about a second while Skill2Effect spawns at cek2
            // and cek3 over 0.2 s.
            sk3 = true;
            StartCoroutine(Skill2Effect());
        }
    }
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(.1f);
        Instantiate(khoi1, cek2.transform.position, Quaternion.identity);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(khoi1, cek3.transform.position, Quaternion.identity);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }
    public void Skill3()
    {
        // There is no ground check, so Skill3 can fire mid-air.
        if (!hurt)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }
    }
    /// <summary>
    /// Staggers khoi1 and then its skill prefab at cek1, cek2 and cek3, 0.1 s apart, about 0.3 s in
    /// total.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(khoi1, cek2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        Instantiate(khoi1, cek3.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);

    }
    /// <summary>
    /// Applies the hit knockback without opening any hurt window. One roll in eight
    /// (Random.Range(1, 9) gives 1–8) sets die and throws the body up and away from the target at
    /// full speed; otherwise it is pushed away at half speed with vertical velocity zeroed.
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
        if (transform.position.x > plaa.transform.position.x)
        {
            mybody.velocity = new Vector2(speed/2, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/2, 0);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // A danh hit plays the AudioSource and opens hurt1, with the same 1-in-8 die roll and
        // knockback away from the collider as Dauu.
        if(col.tag=="danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if(roll==1)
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
            }else
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }
        // cau opens hurt2, the faster drain, and plays no sound.
        if(col.tag=="cau")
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
          if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }
        // box sets die with no knockback; OnTriggerStay2D keeps setting it for as long as the
        // overlap lasts.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay always sets die and throws the body with a fixed horizontal 10.
        if(col.tag=="bay")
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
        if(col.tag=="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// cau on a solid collider; OnCollisionStay2D below repeats this every physics step of the
    /// contact.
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
    /// <summary>
    /// Rerolls and reapplies knockback on every physics step in contact, so the die chance
    /// compounds: over 10 steps it is about 1 − (7/8)^10 ≈ 0.74.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
