/*
 * Drives a computer-controlled fighter that faces and fights the object tagged "pla". Each frame,
 * Update advances a warm-up clock and three skill cooldown clocks and pushes state to the
 * Animator. Once the warm-up has passed it lets Movve pick a random action, then re-checks ground
 * and line of sight, attacks when the attack ray hits, and runs the skil3 mode and the two
 * damage-over-time timers. Damage starts in the physics callbacks, which set hurt flags and
 * knockback velocity by the tag of what touched the fighter; Update then drains health and clears
 * those flags. The static HealthEne members supply the defeat check, and chet, once set from them,
 * stops movement and attacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Itachi2E : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Opponent found in Start by the "pla" tag; its x position decides which way this fighter
    /// turns every frame.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set each frame from an overlap circle of radius 0.1 at cek against the las layers; jumping
    /// and skills 1 to 3 check it.
    /// </summary>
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
    /// While true, Update holds speed at 3 and jumpHigh at 0 for 10 seconds, and hits tagged
    /// "danh", "cau" and "box" do not set the hurt flags; "bay" still does.
    /// </summary>
    public bool sk3;
    public float demSkil3;
    public GameObject Giaapp;
    /// <summary>
    /// Warm-up clock: Movve is not called until this passes 3 seconds after Start.
    /// </summary>
    public float demm;

    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Cooldown clocks for the three skills, counted up every frame; a skill is ready once tN
    /// reaches maxN, and tN goes back to 0 only when that skill actually fires.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks movement, attacks and sight updates; hurt1 and hurt2 are separate damage timers
    /// running for hu1 and hu2 seconds, and hurt stays set while either still runs.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    /// <summary>
    /// die only feeds the knockdown animation flag; chet is the defeat flag and this class never
    /// sets it back to false.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Local health, filled from mauMax in Start and lowered by the damage timers next to the
    /// HealthEne calls; the defeat check reads HealthEne.Mau, not this field.
    /// </summary>
    public float Mau, mauMax;

    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0; t3 = 0;
        // Update reads plaa.transform every frame, so an object tagged "pla" has to exist when
        // Start runs.
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // demm stops growing once it reaches 3, so the clock only delays the first few seconds.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Animm runs before this frame's state changes, so the Animator shows the flags as they
        // stood at the end of the previous frame.
        Animm();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt && demm > 3 && chet == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A new turn coroutine starts every frame and each applies its scale 0.5 s later, so
        // facing follows the opponent with half a second of lag; at 60 frames per second about 30
        // of them are pending at once.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
        // Touching ground re-arms the air jump that Jumpp spends.
        if (ground == true)
        {
            doubleJump = false;
        }

        // Sight lines are only refreshed while not hurt, so a hurt fighter keeps its last result;
        // no attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs on every frame that the red ray to attt hits something on mas; the att flag
        // it sets makes Movve skip its random actions.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // In skil3 mode the roll is 1 to 9 and fires on 3, so Giaapp's "attack" state restarts on
        // about one frame in nine, roughly 6 to 7 times a second at 60 fps.
        if (sk3)
        {
            int roll = Random.Range(1, 10);
            if (roll == 3)
            {
                Giaapp.GetComponent<Animator>().Play("attack");
            }
            // Movve and Attackk already ran above, so these values take effect from the next
            // frame; the else branch restores 10 and 12 each frame, replacing any Inspector
            // values.
            speed = 3;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            // After just over 10 seconds of skil3 the counter resets and the mode ends; it is also
            // zeroed every frame while the mode is off.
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

        // Light damage drains 1 point per second locally until ht1 passes hu1; hurt and the
        // knockdown flag then clear unless hurt2 still runs.
        if (hurt1)
        {
            // Example: with hu1 = 1, about one point of local Mau is lost over that second and
            // HealthEne.TruMau is called once per frame throughout.
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // die survives only if the other timer still runs, so the knockdown pose lasts
                // until both timers have ended.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            // Heavy damage drains 2 points per second and calls HealthEne.TruNhiuMau every frame;
            // when it ends, hurt and die follow hurt1 in the same way.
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
    /// Both turn coroutines write a fixed x scale of -3 or 3, replacing any other scale; the sign
    /// is what Movve and Attackk read as facing.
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
    /// Parameter names must exist in the Animator controller; speed is the absolute horizontal
    /// velocity, so walking either way gives the same value.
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
    /// Random.Range with ints excludes the upper bound, so roll is 1 to 149: about 10 in 149 frames
    /// walk forward, 4 in 149 stop, and each single value (80, 20, 30, 40) fires about once per 149
    /// frames.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 150);
        if (hurt == false && att == false)
        {
            if (roll >= 1 && roll <= 10)
            {
                // Facing comes from the sign of localScale.x, set by the TurnLeft and TurnRight coroutines.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Braking applies only on the ground, so a jump keeps its horizontal speed in the air.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            // Horizontal velocity is zeroed even if Skill1 then refuses because the fighter is
            // airborne.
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
    /// On the ground with the air jump armed, both branches run, setting the same upward speed and
    /// spending doubleJump; in the air a jump works only while doubleJump is still false, for
    /// example after walking off a ledge. Nothing happens in skil3 mode.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false && sk3 == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// The forward drift is speed / 4, which is 2.5 units per second normally and 0.75 in skil3
    /// mode, toward the side localScale.x points.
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
    /// Fires only on the ground and when not hurt; skil1 is spawned at cek1 with no rotation, so
    /// this method passes no facing to it.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// The trigger fires at once and skil2 is spawned at cek2 0.3 s later; that delayed spawn still
    /// happens if the fighter is hit in between.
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
    /// Needs only the ground, not an unhurt state; Update then times the 10-second mode.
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
    /// "danh" plays the hit sound and starts the 1-per-second timer, and "cau" starts the
    /// 2-per-second timer, both only outside skil3 mode. For either tag, Random.Range(1, 9) gives 1
    /// to 8, so one hit in eight is a knockdown: die is set and the body is launched 10 away from
    /// the hitter with upward speed jumpHigh. Otherwise it is pushed 5 away with vertical speed
    /// zeroed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (sk3 == false)
            {
                gameObject.GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
            }
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                if (sk3 == false)
                {
                    die = true;
                }
                // jumpHigh is 0 during skil3, so a knockdown launch in that mode is purely
                // horizontal.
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
        if (col.tag == "cau")
        {
            if (sk3 == false)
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
        // "box" sets heavy damage and knockdown with no roll and no knockback.
        if (col.tag == "box" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" ignores skil3 mode: it always starts the light timer, sets die and launches the
        // fighter away.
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
    /// <summary>
    /// While inside a "box" trigger the flags are set again each physics step, so hurt2 restarts
    /// right after its timer ends and health keeps draining at 2 per second until the overlap ends.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// Solid collisions with "cau" are skipped entirely in skil3 mode, knockback included, unlike
    /// the trigger path; otherwise they use the same one-in-eight knockdown roll.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "cau" && sk3 == false)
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
