/*
 * Runs a second automated fighter that targets the object tagged "ene" and reports damage to
 * HealthPla. Update moves timers forward, mirrors state to the Animator and, after a three-second
 * wait while unhurt and alive, lets Movve pick a random action. The attack linecast drives
 * Attackk. Skill flags expire on their own timers. Tagged triggers and collisions ("danh1",
 * "cau1", "box1", "bay1") start hurt states, which Update times out while draining Mau. Facing
 * comes from delayed coroutines that set the x scale, and movement and dashes read that sign.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinatPlaa : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Target located by the tag "ene" in Start; turning and the skill-three teleports follow its
    /// position.
    /// </summary>
    public GameObject plaa;

    private bool R, L;
    public float speed, jumpHigh;
    /// <summary>
    /// ground comes from a 0.1-radius circle at cek against las; each grounded frame resets
    /// doubleJump.
    /// </summary>
    public bool ground, doubleJump;
    public Transform cek;
    public LayerMask las;


    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform cek1;
    public GameObject skil1, kho;
    /// <summary>
    /// sk1 is set by Skill2 and lasts 2.5 s; sk2 is set by Skill1 and lasts 0.5 s; sk3 is held for
    /// over 5 s and drops only when sk1 and sk2 are both clear.
    /// </summary>
    public bool sk1;
    public float demSkil1;
    public bool sk2;
    public float demSkil2;
    public bool sk3;
    public float demSkil3;
    public GameObject chop;
    public GameObject danhhh;
    /// <summary>
    /// Counts up to 3 seconds after Start; until it passes 3, Movve does not run.
    /// </summary>
    public float demm;
    /// <summary>
    /// stat to endd yields sight and stat to attt yields sightAtt, both tested against mas.
    /// </summary>
    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Each t clock resets when its skill fires; Movve may roll that skill only once t reaches the
    /// matching max.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt stops Movve and Attackk; hurt1 and hurt2 last hu1 and hu2 seconds, measured by ht1 and
    /// ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die drives the knockdown animation and clears with the hurt states; chet is set once
    /// HealthPla.Mau is zero or below and stays set.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// Refilled to mauMax at Start and lowered only by the hurt timers.
    /// </summary>
    public float Mau, mauMax;

    void Start()
    {

        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // An object tagged "ene" must exist by Start, since Update reads plaa's position every
        // frame.
        plaa = GameObject.FindGameObjectWithTag("ene");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // Stops counting at 3.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();




        // Defeat follows HealthPla, not the local Mau.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Called before this frame's ground check and linecasts, so Movve acts on last frame's
        // ground and att.
        if (hurt == false && demm > 3 && chet == false)
        {
            Movve();
        }

        


        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // Each frame starts another turn coroutine that applies 0.5 s later, so facing trails the
        // target by half a second.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
        if (ground == true)
        {
            doubleJump = false;
        }

        // While hurt, the linecasts are skipped and the sight flags keep their old values.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        

        // Attackk's att keeps Movve idle next frame; att clears when the target leaves attack
        // range.
        if (sightAtt == true && hurt == false && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }






        // The else branch keeps demSkil1 at zero while the skill is idle, so each use times a
        // fresh 2.5 s.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2.5)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }



        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > .5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Skill three keeps facing the target and holds att true, which keeps Movve from acting
        // until the state ends.
        if (sk3 == true)
        {
            if (transform.position.x > plaa.transform.position.x)
            {
                StartCoroutine(TurnLeft());
            }
            else
            {
                StartCoroutine(TurnRight());
            }
            att = true;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 5 && sk1 == false && sk2 == false)
            {
                att = false;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }


        // Example with hu1 = 0.5: Mau drops about 0.5 at 1 per second while HealthPla.TruMau runs
        // every frame. When hurt1 ends, hurt and die survive only if hurt2 is still active.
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
        // Drains twice as fast and calls HealthPla.TruNhiuMau; the later of the two states to
        // finish is the one that clears hurt.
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

    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(.5f);

        transform.localScale = new Vector3(-2.5f, 2.5f, 1);
    }
    /// <summary>
    /// Waits 0.5 s, then faces right with a positive x scale of 2.5.
    /// </summary>
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(.5f);

        transform.localScale = new Vector3(2.5f, 2.5f, 1);
    }
    /// <summary>
    /// Runs every frame before any state change below, so the Animator shows the previous frame's
    /// flags.
    /// </summary>
    void Animm()
    {
        myanim.SetBool("ground", ground);

        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);

        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {
        // roll is 1 to 99; the upper bound is exclusive for integers.
        int roll = Random.Range(1, 100);
        // Any roll is ignored while hurt or attacking.
        if (hurt == false && att == false)
        {
            // Rolls 1 to 10 walk toward the facing side, about a one-in-ten chance per frame.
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

            // Rolls 11 to 14 halt horizontally, only when grounded.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }



            // A single value, 80, triggers Jumpp.
            if (roll == 80)
            {
                Jumpp();
            }

            // Rolls 21 to 29 stop the body and try Skill1 once t1 reaches max1.
            if (roll > 20 && roll < 30 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            // Rolls 31 to 49 try Skill2 once t2 reaches max2, without stopping first.
            if (roll > 30 && roll < 50 && t2 >= max2)
            {
                Skill2();
            }
            // Roll 70 stops the body and tries Skill3; values outside every band change nothing.
            if (roll == 70 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }
    }


    /// <summary>
    /// Both checks pass on the ground, which also uses up doubleJump; after walking off an edge,
    /// one air jump remains. Skill three blocks jumping entirely.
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
    /// Keeps att set and drifts forward at speed / 4 each frame the attack linecast hits.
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
    /// Grounded and not hurt, with sk2 and sk3 clear: resets t1 and sets sk2 for 0.5 s.
    /// </summary>
    public void Skill1()
    {

        if (ground == true && hurt == false && sk2 == false && sk3 == false)
        {
            t1 = 0;
            sk2 = true;
            StartCoroutine(Skill1Effect());
        }


    }
    /// <summary>
    /// kho appears at the body at once and skil1 at cek 0.2 s later.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        Instantiate(kho, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        Instantiate(skil1, cek.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Only ground and hurt gate this, so it may overlap other skills; sk1 then runs for 2.5 s.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            sk1 = true;
            StartCoroutine(Skill2Effect());

        }
    }


    /// <summary>
    /// The dash starts after 0.3 s and can be overwritten by later velocity changes.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        yield return new WaitForSeconds(.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
    }


    /// <summary>
    /// Also refuses while die is set; playing attack1 directly starts the animation at once.
    /// </summary>
    public void Skill3()
    {
        if (ground == true &&sk2 == false && sk1 == false && hurt == false && die == false)
        {
            t3 = 0;
            sk3 = true;
            myanim.Play("attack1");
            StartCoroutine(bien());
        }
    }
    /// <summary>
    /// With gravity off and danhhh active, five strikes 0.3 s apart each play chop's sound and snap
    /// onto the target. A step of 1000 reaches it in one move unless the gap exceeds 1000 units,
    /// and this object's z is kept.
    /// </summary>
    IEnumerator bien()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;

        danhhh.SetActive(true);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        yield return new WaitForSeconds(.3f);
        chop.GetComponent<AudioSource>().Play();
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y, transform.position.z), 1000);
        // Afterwards danhhh is hidden, gravity is set to 3, and the body lands one unit above the
        // target while skil3 plays for 2 s.
        danhhh.SetActive(false);
        GetComponent<Rigidbody2D>().gravityScale = 3;
        myanim.SetBool("skil3", true);
        transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(plaa.transform.position.x,
            plaa.transform.position.y + 1, transform.position.z), 1000);
        yield return new WaitForSeconds(2f);
        myanim.SetBool("skil3", false);
    }


    /// <summary>
    /// "danh1" plays a sound and starts hurt1; "cau1" starts hurt2. Each then has a one-in-eight
    /// knockdown and otherwise a push, and all of this is ignored while sk3 is set.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1" && sk3 == false)
        {
            if (sk3 == false)
            {
                GetComponent<AudioSource>().Play();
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
                // Comparing x positions sends the body away from the collider: 10 sideways plus
                // jumpHigh up.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                // The ordinary push is 5 sideways and cancels vertical speed.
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
        if (col.tag == "cau1" && sk3 == false)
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
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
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

        // "box1" applies heavy damage and a knockdown without moving the body.
        if (col.tag == "box1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay1" always knocks down and launches away, with light damage.
        if (col.tag == "bay1" && sk3 == false)
        {
            hurt = true;
            hurt1 = true;
            die = true;

            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Contact with "box1" re-sets the flags every physics step, so they come back shortly after
    /// Update's timer clears them.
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
    /// A solid "cau1" hit behaves like the "cau1" trigger, with the same roll and knockback.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1" && sk3 == false)
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;

                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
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
