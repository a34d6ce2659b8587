/*
 * Runs a fighter with hurt, skill and knockback rules like the computer fighter's, but driven by
 * calls to its public methods instead of random rolls. MoveR and MoveL set a direction flag and
 * the facing, and Move0 clears both flags. Update applies the flag as velocity every frame unless
 * the fighter is hurt, dying, inactive or held on a wall by dinh. Update also times the attack,
 * the three skills and the two hurt windows, while the physics callbacks set hurt, die, dinh and
 * knockback. Damage is passed to the static HealthPla, whose Mau decides chet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Sasukke : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject Giap;
    private bool R;
    private bool L;
    /// <summary>
    /// Set true in Start; movement and jumps are allowed only while it is true.
    /// </summary>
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
    public Transform cek1;
    public GameObject skil1;
    public bool sk1;
    public float demSkil1;
   
    public bool sk2;
    public float demSkil2;
    public GameObject skil2;

    public bool sk3;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last fired; nothing in this class compares them with max1–max3.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
    public bool dinh;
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
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        // chet only affects animation here; unlike the computer fighter, it does not stop
        // movement.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
            

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // Velocity is written only while a flag is set, so with neither flag set a knockback keeps
        // its speed. If both are set, L is applied last and wins.
        if (!hurt && activee && !die && !dinh)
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

        // att lasts MaxAttTimer seconds. Calling Attackk again during the window does not reset
        // attTimer, so the window still ends at its first deadline.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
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
        // Skill 3 overrides speed and jumpHigh every frame (3 and 0) for 10 seconds, after which
        // they return to 10 and 12.
        if (sk3)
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
        // Same hurt windows as the computer fighter: 1 per second for hu1, 2 per second for hu2.
        // Each window's end keeps hurt and die only while the other window is still running.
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
    /// Called before ground is updated, so "ground" lags by one frame.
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

    /// <summary>
    /// Flips the facing at once and keeps R until Move0; it does not clear L.
    /// </summary>
    public void MoveR()
    {
        transform.localScale = new Vector3(2.5f, 2.6f, 1);
        R = true;
    }
    public void MoveL()
    {
        transform.localScale = new Vector3(-2.5f, 2.6f, 1);
        L = true;
    }
    public void Move0()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// ground does not change within the call, so one call gives at most one jump. The air jump
    /// needs ground false and an unused doubleJump, which is reset on landing. Skill 3 does not
    /// block jumping, but jumpHigh is 0 then, so the jump gives no lift.
    /// </summary>
    public void Jumpp()
    {
        if (ground && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground  && !doubleJump && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Nudges forward at a quarter of speed and plays Giap's attack only while Giap is active.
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
        if (Giap.activeSelf)
        {
            Giap.GetComponent<Animator>().Play("attack");
        }
    }
    /// <summary>
    /// t1 resets only when the skill fires. During skill 3, skil1 is spawned at cek1 instead of the
    /// delayed dash.
    /// </summary>
    public void Skill1()
    {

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
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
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
    /// Light (danh1) and heavy (cau1) hits: a 1 in 8 roll (Range(1,9) gives 1–8) launches the
    /// fighter at 10 horizontally and jumpHigh vertically, and any other roll pushes it 5 flat,
    /// away from the collider. During skill 3 only the knockback applies.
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


        // box1 gives a heavy hurt and die with no knockback, repeated by OnTriggerStay2D while
        // overlapping, and skipped during skill 3.
        if (col.tag == "box1" && !sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // bay1 applies even during skill 3 and always launches the fighter.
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
    /// Unlike the cau1 trigger, skill 3 skips this whole block, knockback included.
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
    /// <summary>
    /// Only wall contacts set or clear dinh: set in the air, cleared on the ground.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving any wall contact clears dinh, so horizontal movement resumes.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {

            dinh = false;
        }
    }
    
    

}
