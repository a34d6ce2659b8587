/*
 * Drives a player-controlled 2D fighter. Public input methods set direction flags, start attacks
 * and spawn skill prefabs, and Update turns those flags and a ground check into Rigidbody2D
 * velocity and Animator parameters every frame. A shared lock, activee, gates steering and
 * jumping; skills clear it, and it comes back either from Update's skill 1 timer or at the end of
 * the skill coroutines. Trigger and collision callbacks mark hits as light (hurt1) or heavy
 * (hurt2), sometimes with a knockdown flag (die), and Update drains health for a set time before
 * clearing them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kisam : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject song;
    /// <summary>
    /// Held-direction flags, set by MoveR and MoveL and cleared only by Move0. If both are set,
    /// Update writes the left velocity second, so left wins.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Control lock: false while a skill runs. Update needs it true to steer, and Jumpp needs it
    /// true to jump.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    /// <summary>
    /// Set by the air jump and cleared by Update on every grounded frame, which allows one extra
    /// jump per airtime.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    /// <summary>
    /// att stays true for MaxAttTimer seconds after Attackk, timed by attTimer in Update.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public GameObject skil1;
    public Transform cek1;

    public Transform cek2;
    public GameObject skil2;

    public GameObject skil3;

    public bool sk1;
    public bool sk3;


    /// <summary>
    /// Elapsed seconds of the current skill 1 and skill 3 animation windows, held at 0 while the
    /// matching flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill was last used. Each use sets its timer to 0, and Update adds
    /// deltaTime every frame.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the combined stagger flag sent to the Animator, and it blocks steering. hurt1 marks
    /// a light hit lasting hu1 seconds and hurt2 a heavy hit lasting hu2 seconds, timed by ht1 and
    /// ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// Knockdown flag, set by some hits and kept until no hurt window is left running.
    /// </summary>
    public  bool die;

    /// <summary>
    /// Set once the shared health reaches zero; nothing here clears it.
    /// </summary>
    public bool chet;

    public float Mau;
    public float mauMax;

    public bool dinh;

    // Use this for initialization
    void Start()
    {
        Mau = mauMax;

        t1 = 0;
        t2 = 0;
        t3 = 0;
        // Update and every input method use mybody, so an input call made before Start runs would
        // find it null.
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
        // Animator parameters are pushed before this frame's ground check, so they show the
        // previous frame's ground value.
        Animm();
        // Defeat is read from the shared HealthPla value, not from Mau.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Ground is a 0.1-unit circle at cek tested against the layers in las.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Outside these conditions horizontal velocity is left alone, so knockback and physics
        // keep control of it.
        if (activee && hurt == false && die == false && dinh == false)
        {
            if (R == true)
            {

                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            
            }
            if (L == true)
            {

                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            // Example: with MaxAttTimer 0.3, att clears on the first frame where the summed
            // deltaTime passes 0.3.
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            // Skill 1's window is fixed at one second, and ending it also returns the control that
            // Skill1 took.
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
                activee = true;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill 3's animation flag clears after three seconds, while Skill3Effect hands back control on
        // its own schedule.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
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
            // Light hurt takes one unit of Mau per second and calls HealthPla.TruMau once per
            // frame.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            // ht1 keeps counting through further light hits, so a second hit during the window
            // does not lengthen it.
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Example: a light hit with hu1 0.5 and a heavy hit with hu2 1. At 0.5 s, hurt and
                // die stay on through hurt2; at 1 s both clear.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // Heavy hurt drains twice as fast, for hu2 seconds. If both light and heavy hurt are
        // active, the shared hurt and die flags hold until both have ended.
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
    /// The speed parameter is the magnitude of horizontal velocity, so facing does not change it.
    /// </summary>
    void Animm()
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
    public void MoveR()
    {
        // Facing is stored only as the sign of the x scale of 3, which Attackk reads.
        transform.localScale = new Vector3(3f, 3f, 1f);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-3, 3f, 1f);
        L = true;
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once while keeping vertical speed.
    /// </summary>
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
       
    }
    /// <summary>
    /// Both branches test the ground value from the last Update and exclude each other, so one call
    /// performs at most one jump.
    /// </summary>
    public void Jumpp()
    {
        if (ground && activee && die == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (ground == false && doubleJump == false && activee == true && die == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at a quarter of speed toward the facing side. It checks no state, so it also runs
    /// while hurt or mid-skill.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/ 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4 ,mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // The sound prefab song spawns at a fixed world point, and the effect spawns at cek1's
        // current position.
        if (ground == true && hurt == false)
        {
            t1 = 0;
          activee = false;
            sk1 = true;
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
           
        }
    }
    /// <summary>
    /// Control is locked until Skill2Effect finishes, about half a second later.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            activee = false;
            StartCoroutine(Skill2Effect());
        }
    }
    /// <summary>
    /// Also makes the Attackk lunge. It reads cek2's position at each spawn, so the second hit
    /// follows the fighter's movement.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        if (hurt == false)
        {
            Attackk();
            Instantiate(skil2, cek2.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        }
        activee = true;

    }
    /// <summary>
    /// Unlike skills 1 and 2, this does not check hurt here; Skill3Effect checks it instead.
    /// </summary>
    public void Skill3()
    {
        if (ground == true)
        {
            t3 = 0;
            activee = false;
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }
    }
    /// <summary>
    /// Spawns song twice and skil3 fifteen times at the fighter's current position, 0.1 s apart,
    /// about 1.5 s in all, then unlocks. If hurt is already set, the body runs to activee = true
    /// without yielding, so control returns inside the Skill3 call; a hit during the burst does not
    /// stop it.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        if (hurt == false)
        {
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
        }
        activee = true;
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so roll runs 1-8 and a knockdown
            // launch happens one hit in eight.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Knockback pushes away from the hitter: to the right of it, x is positive.
                // Example with speed 6: (6, jumpHigh) on a knockdown roll, otherwise (3, 0).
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
        // Same roll and push as the light hit, but with no sound, and it starts the double-rate
        // drain.
        if (col.tag == "cau1")
        {

            hurt = true ;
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

        // Heavy hurt plus knockdown with no velocity change. OnTriggerStay2D repeats this every
        // physics step while overlapping.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a knockdown, with a fixed horizontal launch of 10 that does not depend on speed.
        if(col.tag=="bay1")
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
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid cau1 body has the same effect as the cau1 trigger.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" )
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
    /// dinh is recomputed from each wall contact each step: set in the air, cleared on the ground.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag=="wall" && ground == false)
        {
           dinh = true;
        }
        else if (col.gameObject.tag=="wall")
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        // Leaving a wall always frees steering.
        if(col.gameObject.tag=="wall")
        {
            dinh = false;
        }
    }
}
