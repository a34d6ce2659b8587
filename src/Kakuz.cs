/*
 * Drives a player character from outside calls. MoveR, MoveL and Move0 set flags that Update turns
 * into horizontal velocity, while Jumpp, Attackk and Skill1–Skill3 act at once and raise flags
 * that Update later times out. Each frame Update advances the skill timers t1–t3, refreshes ground
 * from an overlap circle, drains Mau during the hurt1 and hurt2 windows, and hands state to the
 * Animator through Animm. Trigger and collision callbacks read the other object's tag to open
 * those windows, set die and knock the body away from the hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Kakuz : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject khoi1;
    /// <summary>
    /// Set by MoveR and MoveL and cleared only together by Move0; if both are set, L wins because
    /// Update applies it after R.
    /// </summary>
    private bool R, L;
    public bool activee;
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
    /// Seconds since each skill was last used; Skill1–Skill3 reset them to 0 and KakuzControll
    /// compares them with max1–max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt1 and hurt2 are separate damage windows lasting hu1 and hu2 seconds, timed by ht1 and
    /// ht2; hurt stays true while either one is open.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
    /// <summary>
    /// Set by OnCollisionStay2D during airborne wall contact; while it is true, Update applies no
    /// walking velocity.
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
        // Animm runs before the ground check below, so the Animator gets the ground value from the
        // previous frame.
        Animm();
        if(HealthPla.Mau<=0)
        {
            chet = true;
        }
        // Ground is true when any collider on the las layers lies within 0.1 units of cek.
        ground = Physics2D.OverlapCircle(cek.transform.position, .1f, las);
        // When movement is blocked, velocity is left untouched, so knockback from the hit
        // callbacks plays out instead of being overwritten.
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
        // Re-arms the single air jump that Jumpp allows.
        if (ground)
        {
            doubleJump = false;
        }
        // Attackk does not reset attTimer, so calling it again mid-attack does not lengthen the
        // window; att clears once attTimer passes MaxAttTimer.
        if(att)
        {
            attTimer+=Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Each skill flag stays up for just over one second; while it is down, its counter is held
        // at 0 so the next use starts fresh.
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
        // While hurt1 is open, Mau drops by 1 per second and HealthPla.TruMau is called every
        // frame. When ht1 passes hu1, hurt and die survive only if hurt2 is still open; e.g. with
        // hu1 = 0.5 and no hurt2, both are false after about half a second.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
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
            // The hurt2 window drains Mau at twice the hurt1 rate and calls HealthPla.TruNhiuMau
            // instead.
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
        // The absolute value makes walking left and right give the same speed parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    public void MoveR()
    {
        // The sign of localScale.x is the facing direction that Attackk reads; 2.7 is the sprite
        // scale.
        transform.localScale = new Vector3(2.7f, 2.7f, 1);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.7f, 2.7f, 1);
        L = true;
    }
    public void Move0()
    {
        R = false;
        L = false;
        // Zeroes horizontal velocity immediately so the character stops that frame rather than
        // sliding; vertical velocity is kept.
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }
    /// <summary>
    /// Sets vertical velocity to jumpHigh rather than adding to it. The two branches exclude each
    /// other on ground, so one call gives either a ground jump or the single air jump.
    /// </summary>
    public void Jumpp()
    {
        if (ground&&activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump&&activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

    }
    public void Attackk()
    {
        att = true;
        // Lunges at a quarter of speed in the facing direction; if R or L is still set, Update
        // overwrites this with full speed on the next frame.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        if(ground&&!hurt)
        {
            // Restarting t1 hides b1 in KakuzControll until t1 reaches max1 again.
            t1 = 0;
            sk1 = true;
            // Both prefabs spawn at cek1 in the same frame, with no rotation.
            Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);       
        }
    }
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            // Marks sk3 and leaves the spawning to Skill2Effect.
            sk3 = true;
            StartCoroutine(Skill2Effect());
        }
    }
    /// <summary>
    /// Spawns khoi1 with skil2 at cek2 after 0.1 s, then khoi1 with skil3 at cek3 after another 0.1
    /// s; nothing stops it if the character is hurt in between.
    /// </summary>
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
        // Unlike Skill1 and Skill2, there is no ground check, so Skill3 can be used in the air.
        if (! hurt)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }
    }
    /// <summary>
    /// Each khoi1 appears 0.1 s before its skill prefab, stepping through cek1, cek2 and cek3 for
    /// about 0.3 s in total.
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
    private void OnTriggerEnter2D(Collider2D col)
    {
        // A danh1 hit plays the AudioSource and opens hurt1. Random.Range(1, 9) yields 1 to 8, so
        // one hit in eight sets die and throws the body up and away at full speed; otherwise it is
        // pushed away at half speed with vertical velocity zeroed.
        if(col.tag=="danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if(roll==1)
            {
                die = true;
                // Away means positive x when this object is right of the collider, negative
                // otherwise.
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
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Same as danh1, but without sound and opening hurt2, the faster drain.
        if(col.tag=="cau1")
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
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // box1 opens hurt2 and sets die with no knockback. OnTriggerStay2D repeats this every
        // physics step, so while the overlap lasts hurt and die are set again as soon as the
        // window ends.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 always sets die and throws the body with a fixed horizontal 10 rather than speed.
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
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Handles cau1 on solid colliders the same way the trigger version does.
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
            else
          if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    /// <summary>
    /// Pinned only while touching a wall and airborne; a wall contact on the ground clears the
    /// flag.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall"&&!ground)
        {
            dinh = true;
        }else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        // Leaving any wall releases dinh even if the character is still airborne.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
