/*
 * Mirrors KakashiiEne with the sides swapped: it targets the object tagged "ene", reads HealthPla,
 * and reacts to hits tagged "danh1", "cau1", "box1" and "bay1". Update runs in the same order:
 * timers, Animator, a random action through Movve once demm passes 3, the ground check, the
 * delayed facing flip, sight rays, attack, then the skill and hurt timers. Here skill 2 lasts 0.7
 * s and leaves jumpHigh at its inspector value, skill 3 lasts 1.2 s, and Movve offers skill 1
 * without checking sk2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakashiiPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found in Start by the tag "ene". Its position decides facing, and it is where bien spawns
    /// Kamu and teleports to.
    /// </summary>
    public GameObject plaa;
    bool R, L;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set in Update from a 0.1-radius circle at cek against las, after Movve has already run for
    /// that frame.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool  sk1;
    public float demSkil1;

    public bool  sk2;
    public float demSkil2;

    public bool  sk3;
    public float demSkil3;

    public GameObject mat;
    public GameObject sett;
    public GameObject Kamu;
    /// <summary>
    /// Counts up to 3 seconds after start; Movve is held off until it passes 3.
    /// </summary>
    public float demm;

    public Transform stat; 
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Seconds since each skill last started, measured against max1 to max3 in Movve.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;
    
    /// <summary>
    /// Cleared only when the last running hurt1 or hurt2 timer ends; blocks Movve, Attackk and
    /// skill starts.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// die comes from knockback hits and is dropped when the drains end. chet follows HealthPla.Mau
    /// reaching 0 and is not cleared in this class.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Starts at mauMax; hurt1 takes 1 per second from it and hurt2 takes 2 per second.
    /// </summary>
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

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm >3 && !chet &&!sk3 &&!sk2)
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // The flip is deferred 0.5 s by a coroutine started each frame, so a target that crosses
        // sides is faced half a second later.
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

        // Sight rays are frozen while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // sk3 suppresses Attackk, but the sk3 block further down turns att back on.
        if (sightAtt && !sk3 && !hurt && !chet)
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

        // Skill 2 ends 0.7 s after it starts and does not touch jumpHigh, so knockbacks keep their
        // upward speed during it.
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Skill 3 holds the character still for 1.2 s with att on, then hides mat. Otherwise speed
        // is reset to 10 each frame, giving a walk speed of 10 and an attack creep of 2.5.
        if(sk3)
        {
            mybody.velocity = new Vector2(0,mybody.velocity.y);
            speed = 0;
            att = true;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 1.2f)
            {
                att = false;
                mat.SetActive(false);
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            speed = 10;
            demSkil3 = 0;
        }

        // For example, hu1 = 1 removes about 1 from Mau. When the timer ends, hurt and die survive
        // only while hurt2 is still on.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Same pattern at double rate; when it ends, hurt and die follow hurt1.
        if(hurt2)
        {
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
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
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);

    }

    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }

    /// <summary>
    /// Runs before the ground check and sight rays, so the Animator sees the previous frame's
    /// ground and att.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground",ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil3",sk3);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("chet",chet);

        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Each frame rolls 1..99: 1–10 move, 11–14 stop, 80 jump, 70 skill 3, 21–29 skill 1,
    /// 31–49 skill 2.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1,100);
        // Only moving, stopping, jumping and skill 3 require not hurt and not attacking; skills 1
        // and 2 rely on the guards inside Skill1 and Skill2.
        if(!hurt &&  !att)
        {
            if(roll >= 1 && roll <= 10)
            {
                if(transform.localScale.x >0)
                {
                    mybody.velocity = new Vector2(speed,mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed,mybody.velocity.y);
                }
            }

            if(roll >10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0,mybody.velocity.y);
            }

            // Roll 80 is one value out of 99, so a jump is tried on about 1% of the frames Movve
            // runs.
            if(roll == 80)
            {
                Jumpp();
            }

            if(roll == 70 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0,mybody.velocity.y);
                Skill3();
            }
        }

        // Unlike KakashiiEne's Movve, this does not check sk2, but Skill1 refuses while sk2 is on;
        // horizontal speed is zeroed either way.
        if(roll >20 && roll < 30 && t1 >= max1)
        {
            mybody.velocity = new Vector2(0,mybody.velocity.y);
            Skill1();
        }

        if(roll > 30 && roll < 50 && t2 >= max2)
        {
            
            Skill2();
        }

        
    }
    

    /// <summary>
    /// Both branches run on a grounded call and spend doubleJump; Update re-arms it while the
    /// character is still grounded. Nothing jumps during skill 3.
    /// </summary>
    public void Jumpp()
    {
        if(ground &&!sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
        }

        if(!doubleJump && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump = true;
        }

    }

    /// <summary>
    /// Creeps forward at speed/4 in the facing direction while att is on.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x >0)
        {
            mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
        }

    }

    /// <summary>
    /// Requires ground and no hurt, sk2 or sk3. Zeroing t1 starts the max1 cooldown, and the dash
    /// follows 0.3 s later.
    /// </summary>
    public void Skill1()
    {
        if(ground && !hurt && !sk2 &&!sk3)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }

    }
    /// <summary>
    /// Dashes at full speed in the facing direction, read after the 0.3 s wait.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if(transform.localScale.x >0)
        {
            mybody.velocity = new Vector2(speed,mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed,mybody.velocity.y);
        }
    }

    /// <summary>
    /// Fires the skil2 trigger and sets sk2, which Update clears after 0.7 s.
    /// </summary>
    public void Skill2()
    {
        if(ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            myanim.SetTrigger("skil2");
        }
    }

    /// <summary>
    /// sk3 itself is set 0.6 s later by bien; die blocks this skill in addition to the ground and
    /// other-skill checks.
    /// </summary>
    public void Skill3()
    {
        if(ground && !sk2 && !sk1 && !hurt && !die)
        {
            t3 = 0;
           StartCoroutine(bien());
           mybody.velocity = new Vector2(0,mybody.velocity.y);
        }
    }

    /// <summary>
    /// Shows mat and spawns Kamu at the target, then teleports to the target's x at y 1 after 0.5 s
    /// and sets sk3 at 0.6 s. It then drops sett at the target's x, y 11, z -1 four times at 0.1 s
    /// steps, ending at 1.0 s.
    /// </summary>
    IEnumerator bien()
    {
        mat.SetActive(true);
        Instantiate(Kamu,plaa.transform.position,Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        mybody.velocity = new Vector2(0,mybody.velocity.y);
        // The step limit of 1000 makes the move a direct jump for any gap up to 1000 units.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,1, transform.position.z), 1000);
        yield return new WaitForSeconds(0.1f);
        sk3 = true;
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1),Quaternion.identity);

        
    }

    /// <summary>
    /// Hits are ignored during sk3. "danh1" plays the AudioSource and starts hurt1, while "cau1"
    /// starts hurt2.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "danh1" && !sk3)
        {
            if(!sk3)
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            // Rolls 1 to 8; a 1, one hit in eight, sets die and launches the character 10 units/s
            // away from the collider and upward at jumpHigh.
            int roll = Random.Range(1,9);
            if(roll == 1)
            {
               if(!sk3)
               {
                   die =true;
               }
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
            }

            else
            {
                // Otherwise the character is pushed 5 units/s away and its vertical speed is
                // cleared.
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5,0);
                }
            }
        }

        if(col.tag == "cau1" && !sk3)
        {
            if(!sk3)
            {
                hurt = true;
                hurt2 =true;
            }
            int roll = Random.Range(1,9);
            if(roll == 1)
            {
                if(!sk3)
                {
                    die =true;
                }
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5,0);
                }
            }
        }

        // Sets hurt2 and die without any knockback.
        if(col.tag == "box1"&& !sk3)
        {
            hurt = true;
            hurt2 =true;
            {
                die =true;
            }
        }

        // Always sets die and hurt1 and launches the character away at 10 horizontally and
        // jumpHigh vertically.
        if(col.tag == "bay1" && !sk3)
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10,jumpHigh);
            }

        }
    }

    /// <summary>
    /// Keeps hurt2 and die set for as long as the "box1" trigger overlaps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if(col.tag == "box1"&& !sk3)
        {
            hurt = true;
            hurt2 =true;
            {
                die =true;
            }
        }
    }

    /// <summary>
    /// Physical contact with "cau1" repeats the trigger's hurt2 and 1-in-8 launch logic.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col) {
        if(col.gameObject.tag == "cau1"&& !sk3)
        {
            hurt = true;
            hurt2 =true;
            int roll = Random.Range(1,9);
            if(roll == 1)
            {
                die =true;
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5,0);
                }
            }
        }
    }

}
