/*
 * Runs a second computer-controlled fighter whose opponent is the object tagged "ene" and whose
 * defeat check reads the static HealthPla members. Update counts the 3-second warm-up and the
 * three cooldown clocks, syncs the Animator, and lets Movve roll a random action. It also turns
 * the fighter toward the opponent after a half-second delay and attacks whenever the red sight ray
 * hits the mas layers. Hits arrive through tags ending in "1" in the trigger and collision
 * callbacks, which raise hurt flags and push the body; the two damage timers at the end of Update
 * drain health and drop those flags again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItachiiiPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Looked up by the "ene" tag in Start and compared on x every frame to choose facing.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    bool R, L;
    public float attTimer;
    public float MaxAttTimer;
    public Transform cek1;
    public GameObject skil1;
    public Transform cek2;
    public GameObject skil2;
    /// <summary>
    /// skil3 mode flag: for 10 seconds the fighter moves at speed 3 with no jump, and "danh1",
    /// "cau1" and "box1" hits do not set the hurt flags.
    /// </summary>
    public bool sk3;
    public float demSkil3;
    public GameObject Giaapp;
    /// <summary>
    /// Seconds since Start, growing only while under 3; random movement begins once it exceeds 3.
    /// </summary>
    public float demm;

    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Skill cooldown clocks; tN &gt;= maxN means ready, and the matching Skill method sets tN back
    /// to 0 only when it actually fires.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hu1 and hu2 are how long each damage timer runs and ht1 and ht2 the time elapsed; hurt stays
    /// true until both timers have ended.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    public bool die;
    /// <summary>
    /// chet is set from HealthPla.Mau and never cleared in this class; die only marks the knockdown
    /// animation.
    /// </summary>
    public bool chet;

    /// <summary>
    /// mauMax fills Mau at Start; the damage timers lower Mau, but the defeat check uses
    /// HealthPla.Mau.
    /// </summary>
    public float Mau, mauMax;

    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0; t3 = 0;
        // Update reads plaa every frame, so an object tagged "ene" has to exist when Start runs.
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
        // Animm runs first, so the parameters trail this frame's later state changes by one frame.
        Animm();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (hurt == false && demm > 3 && chet== false)
        {
            Movve();
        }
        // ground comes from a 0.1-radius circle at cek overlapping anything on las.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Each frame queues another delayed turn, and each coroutine sets the scale 0.5 s after it
        // started; at 60 fps about 30 are pending, and the most recent ones decide the facing.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
        if (ground==true)
        {
            doubleJump = false;
        }

        // While hurt, sight and sightAtt keep their values from the last unhurt frame.
        if(hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position,mas);
        }
        
        // Attacking takes priority over roaming: att stays true while the red ray hits, and Movve
        // then does nothing.
        if (sightAtt && hurt == false && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // The roll is 1 to 9 and fires on 3, so Giaapp's "attack" animation restarts on roughly
        // one frame in nine while skil3 is on.
        if (sk3)
        {
            int roll = Random.Range(1, 10);
            if (roll == 3)
            {
                Giaapp.GetComponent<Animator>().Play("attack");
            }
            // Movve, Attackk and Jumpp use these values from the next frame on; the normal values
            // 10 and 12 are reapplied every frame the mode is off.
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

        // Light damage costs 1 point of Mau per second plus one HealthPla.TruMau call per frame
        // for hu1 seconds; for example, hu1 = 0.5 at 60 fps gives about 30 calls.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                // Knockdown and hurt persist only if the heavy timer is still active.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if(hurt2)
        {
            // Heavy damage drains twice as fast and calls HealthPla.TruNhiuMau each frame; when it
            // ends, hurt and die are handed back to hurt1.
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
    /// Facing is held only in the sign of localScale.x, fixed at 3 in size.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }
    /// <summary>
    /// Parameter names must exist in the Animator controller; speed is the absolute x velocity.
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
    void Movve()
    {
        // roll spans 1 to 149; walk about 10/149, stop 4/149, each skill or jump roughly 1/149 per
        // frame when ready.
        int roll = Random.Range(1, 150);
        if (hurt == false && att == false)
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
            // Rolls 11 to 14 brake only on the ground, keeping momentum in the air.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            // Movement is zeroed before Skill1 or Skill3 check ground, so a roll in the air still
            // stops the drift even though no skill fires.
            if (roll == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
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
    
    /// <summary>
    /// A grounded call runs both branches and spends doubleJump, which Update re-arms while ground
    /// is true; in the air a jump works only if doubleJump is still false. In skil3 mode both
    /// branches are skipped.
    /// </summary>
    public void Jumpp()
    {
        if(ground == true && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(doubleJump == false && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// speed / 4 gives a forward drift of 2.5 normally and 0.75 in skil3 mode.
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
    /// Fires only on the ground and when unhurt; t1 restarts and skil1 spawns at cek1 with identity
    /// rotation.
    /// </summary>
    public void Skill1()
    {
        if(ground == true && hurt == false)
        {
            t1 = 0;
            Instantiate(skil1,cek1.transform.position,Quaternion.identity);
        }
    }
    /// <summary>
    /// The trigger fires at once and skil2 is spawned at cek2 0.3 s later; the delayed spawn still
    /// happens if the fighter is hit meanwhile.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }
    }
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(0.3f);
        Instantiate(skil2, cek2.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Requires only the ground; Update times the 10-second mode itself.
    /// </summary>
    public void Skill3()
    {
        if (ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// "danh1" (hit sound, 1-per-second timer) and "cau1" (2-per-second timer) hurt only outside
    /// skil3 mode, but their knockback applies either way. Random.Range(1, 9) yields 1 to 8, so one
    /// hit in eight is a knockdown, with die set plus a launch of 10 away and jumpHigh up; the rest
    /// push 5 away and cancel vertical speed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1" )
        {
            if(sk3 == false)
            {
                gameObject.GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            int roll = Random.Range(1, 9);
            if(roll == 1)
            {
                if(sk3 == false)
                {
                    die = true;
                }
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
           
        }
        if(col.tag == "cau1")
        {
            if(sk3 == false)
            {
                hurt = true;
                hurt2 = true;
            }
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (sk3 == false)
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
        // "box1" sets heavy damage and knockdown without moving the body.
        if (col.tag == "box1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay1" hurts even in skil3 mode and always knocks down and launches.
        if(col.tag == "bay1")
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
    /// Staying in "box1" keeps setting the heavy timer again, so health drains at 2 per second for
    /// as long as the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid collision with "cau1" is skipped entirely in skil3 mode, knockback included.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "cau1" && sk3 == false)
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
