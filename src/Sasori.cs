/*
 * Drives a 2D character from button calls: SasoriControll forwards input to MoveR, MoveL, Move0,
 * Jumpp, Attackk and the Skill methods, which set flags and velocities that Update applies each
 * frame. Update advances the t1..t3 counters that the controller compares with max1..max3, ends
 * the sk1 and sk3 states, and lowers Mau while hurt1 or hurt2 run. The physics callbacks set hurt,
 * hurt1, hurt2 and die from tagged contacts, and Animm copies these flags into the Animator every
 * frame. Held direction input moves the body only while activee is true and hurt, die and dinh are
 * all false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sasori : MonoBehaviour
{
    private Rigidbody2D mybody;
    /// <summary>
    /// Its Animator gets the att and sk bools alongside this object's own Animator.
    /// </summary>
    public GameObject Kage;
    /// <summary>
    /// Centre of the 0.1-radius circle tested against las each frame to set ground.
    /// </summary>
    public Transform cek;
    public LayerMask las;
    public bool att;
    public Transform vitri;
    public Transform danhh;
    /// <summary>
    /// Spawn point for skil2.
    /// </summary>
    public Transform cek1;
    private Animator myanim;
    public GameObject skil2;
    public GameObject sk31;
    public GameObject sk32;
    public GameObject sk33;
    /// <summary>
    /// ce31..ce33 are the spawn points paired with sk31..sk33; their positions are read at every
    /// volley, so they follow the character.
    /// </summary>
    public Transform ce31;
    public Transform ce32;
    public Transform ce33;

    /// <summary>
    /// R and L can both be true after MoveR and MoveL; L then wins because Update applies it
    /// second.
    /// </summary>
    private bool R;
    private bool L;
    public bool sk1 = false;
    public bool activee;
    public bool sk3 = false;
    /// <summary>
    /// Seconds spent in sk1 and sk3; they are kept at 0 whenever the state is off.
    /// </summary>
    public float demSkil1 = 0f;
    public float demSkil3 = 0f;

    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Seconds since each skill was last started; they grow without a cap and are reset only by a
    /// successful Skill call.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// Stays true until every running hurt timer has expired.
    /// </summary>
    public bool hurt;
    public bool hurt1 = false;
    public bool hurt2 = false;
    /// <summary>
    /// Durations of the hurt1 and hurt2 timers, in seconds.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1 = 0f;
    private float ht2 = 0f;

    /// <summary>
    /// die is set by contacts and cleared with the hurt timers; chet is set once HealthPla.Mau
    /// reaches 0 and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Starts at mauMax and falls by 1 per second during hurt1 and 2 per second during hurt2, with
    /// no lower bound here.
    /// </summary>
    public float Mau;
    public float mauMax;
    /// <summary>
    /// True while touching a wall in the air; it blocks the walking velocity.
    /// </summary>
    public bool dinh;



    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;

        // Cached because Update and the callbacks use them every frame.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;
    }
    void Update()
    {
        // The counters advance every frame, whatever the state, so cooldowns keep running while
        // hurt.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Animm runs before this frame's ground probe, so the Animator gets the previous frame's
        // ground value.
        Animm();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        if (activee == true && hurt == false && die == false && dinh == false)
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
        // Landing re-arms the single air jump in Jumpp.
        if (ground == true)
        {
            doubleJump = false;
        }
        // The state ends on the first frame demSkil1 exceeds 2, which also clears Kage's sk bool.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                Kage.GetComponent<Animator>().SetBool("sk", false);
                sk1 = false;
            }
        }
        else
        {
            // Because sk1 is public, this reset makes a later Skill1 time a full 2 seconds even if
            // sk1 was cleared from outside.
            demSkil1 = 0;
        }
        // Skill3 clears activee; it comes back here after just over 3 seconds.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                demSkil3 = 0;
                activee = true;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // When a hurt timer expires, hurt stays true only if the other timer is still running, and
        // die stays true only if it already was and the other timer runs; e.g. hurt1 ending while
        // hurt2 is active keeps hurt true.
        if (hurt1 == true)
        {
            // With hu1 = 1, Mau drops by about 1 over the whole hurt1 period; HealthPla.TruMau is
            // also called on every one of those frames.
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
        if (hurt2 == true)
        {
            // Twice the hurt1 rate, with HealthPla.TruNhiuMau called each frame.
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
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        // Absolute value, so either facing direction drives the same speed parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    public void MoveR()
    {
        // The sign of scale x is the facing direction that Attackk reads.
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
    }
    /// <summary>
    /// Direction buttons must call this on release; it is the only place R and L are cleared, and
    /// it stops horizontal motion at once.
    /// </summary>
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// The two conditions exclude each other by ground, so one call gives at most one jump; jumping
    /// is not blocked by hurt or dinh.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true && activee == true && die == false)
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
    /// The lunge is a quarter of speed in the facing direction, e.g. speed 8 gives 2; while R or L
    /// is held and the character isn't blocked, Update overwrites it on the next frame.
    /// </summary>
    public void Attackk()
    {
        if (hurt == false && die == false && chet == false)
        {
            att = true;
            Kage.GetComponent<Animator>().SetBool("att", true);
            if (gameObject.transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
            }
        }
    }
    public void AttackThoi()
    {
        att = false;
        Kage.GetComponent<Animator>().SetBool("att", false);
    }
    /// <summary>
    /// Resetting t1 restarts the cooldown that SasoriControll shows through b1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {

            t1 = 0;
            Kage.GetComponent<Animator>().SetBool("sk", true);
            sk1 = true;
        }
    }
    public void Skill2()
    {

        if (ground == true && hurt == false)
        {
            t2 = 0;
            StartCoroutine(Skill2Effect());
        }
    }
    /// <summary>
    /// hurt is checked once, before the 0.2-second wait; skil2 appears where cek1 is at spawn time.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        if (hurt == false)
        {
            yield return new WaitForSeconds(0.2f);
            Instantiate(skil2, cek1.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Unlike Skill1 and Skill2, this doesn't test hurt; activee stays false until sk3 times out in
    /// Update.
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
    /// Ten volleys of three objects: the first at 0.1 seconds, then one every 0.2 seconds, so the
    /// last lands at about 1.9 seconds, inside the 3 seconds sk3 lasts.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        if (hurt == false)
        {
            yield return new WaitForSeconds(0.1f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(sk31, ce31.transform.position, Quaternion.identity);
            Instantiate(sk32, ce32.transform.position, Quaternion.identity);
            Instantiate(sk33, ce33.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// danh1 starts the hurt1 timer and plays the sound; a knockdown sets die and launches the
    /// character away from the collider with speed and jumpHigh, otherwise it is pushed away at
    /// half speed with vertical velocity zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so roll is 1..8 and a knockdown
            // happens with a 1 in 8 chance.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Being right of the collider means the push goes right, away from it.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Same roll and push as danh1, but it starts the hurt2 timer and plays no sound.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Sets die with no change of velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always sets die, with a fixed horizontal launch of 10 instead of speed.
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
    /// While inside box1, the flags are set again on every physics step, so hurt2 restarts right
    /// after it expires.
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
    /// cau1 as a solid collider gets the same handling as the cau1 trigger.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }

        }
    }
    private void OnCollisionStay2D(Collision2D col)
    {
        // Only wall contacts set or clear dinh: set in the air, cleared on the ground.
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh even if the character is still in the air.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
