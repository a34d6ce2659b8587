/*
 * Drives a 2D fighter that acts by itself against the object tagged "ene", following the same
 * frame loop as the other fighter: timers, facing, ground and sight checks, and after a 3 second
 * delay a random roll that walks, stops, jumps or starts one of three skills. The skill flags and
 * timers are advanced in Update and mirrored to the Animator by Animm. Hits with the tags "danh1",
 * "cau1", "box1" and "bay1" arrive through the physics callbacks, which set hurt flags and push
 * the body. Update drains Mau while hurt and reports each frame of drain to HealthPla.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JiraiyayPla : MonoBehaviour {

    /// <summary>
    /// Entry 0 is the normal controller restored after skill 3 and entry 1 is set while skill 3
    /// runs, so at least two are needed.
    /// </summary>
    public RuntimeAnimatorController[] ani;

    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// The object tagged "ene", found once in Start; only its x position is read, to choose the
    /// facing.
    /// </summary>
    public GameObject plaa;

    private bool R;
    private bool L;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Refreshed in each Update by a 0.1 radius overlap at cek on the las layers.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Marks the air jump as used; cleared on any frame where ground is true.
    /// </summary>
    public bool doubleJump;

    /// <summary>
    /// Ground probe, and spawn point for the skill 3 object.
    /// </summary>
    public Transform cek;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1;
    public float demSkil1;

    public bool sk2;
    public float demSkil2;

    public bool sk3;
    public float demSkil3;

    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;

    /// <summary>
    /// Counts to 3 seconds after Start; Movve is only called once it is past 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Line casts run from stat to endd (sight) and from stat to attt (sightAtt); only sightAtt
    /// drives behaviour here.
    /// </summary>
    public Transform stat;
    public Transform endd;
    public Transform attt;

    public bool sight;
    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Cooldowns: each counts up every frame, is reset when its skill starts, and must reach its
    /// max before that skill can fire from a roll.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt holds back movement and attacks; hurt1 and hurt2 drain Mau for hu1 and hu2 seconds,
    /// counted by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// Raised by some hits for the Animator and dropped when the hurt state that raised it expires,
    /// unless the other one is still active.
    /// </summary>
    public bool die;

    /// <summary>
    /// Becomes true when HealthPla.Mau is 0 or below and is never reset in this class.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Starts at mauMax and drains while hurt; death is read from HealthPla.Mau instead of this
    /// value.
    /// </summary>
    public float Mau, mauMax;

    // Use this for initialization
    void Start () {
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
	void Update () {

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // The Animator is fed before this frame's logic, so changes made later in Update show one
        // frame later.
        Animm();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet)
        {
            Movve();
        }

        // Computed after Movve, so jumps and skills rolled this frame use last frame's ground
        // result.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // One turn coroutine starts per frame and each applies its flip 0.5 seconds later, so the
        // facing lags the target's side by about half a second.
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

        // While hurt, sightAtt keeps its last value; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }


        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Skill 1 ends after 1.5 seconds, or after 2.5 seconds under skill 3.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (!sk3)
            {
                if (demSkil1 > 1.5f)
                {
                    demSkil1 = 0;
                    sk1 = false;
                }
            }
            else
            {
                if (demSkil1 > 2.5f)
                {
                    demSkil1 = 0;
                    sk1 = false;
                }
            }

        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2 ends after 2 seconds, or after 3 under skill 3, where it also freezes speed and
        // jumpHigh at 0 while it runs.
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (!sk3)
            {
                if (demSkil2 > 2)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                speed = 0f;
                jumpHigh = 0f;
                if (demSkil2 > 3)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }

        }
        else
        {
            // Outside skill 2, speed and jumpHigh are forced to 10 and 12 every frame, overriding
            // Inspector values; skill 1's leap under skill 3 then goes 10 / 2 = 5 across.
            demSkil2 = 0;
            speed = 10;
            jumpHigh = 12;
        }

        // Skill 3 ends no earlier than 12 seconds, and only on a frame with skill 1, skill 2 and
        // the attack all off; it hides skil1 and skil2 and restores ani[0].
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 12f && !sk1 && !sk2 && !att)
            {
                demSkil3 = 0;
                skil1.SetActive(false); skil2.SetActive(false);
                myanim.runtimeAnimatorController = ani[0];
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Drains 1 Mau per second and calls HealthPla.TruMau each frame. On expiry, hurt and die
        // keep their state only if hurt2 is also active, so the body stays hurt until every drain
        // ends.
        if (hurt1)
        {
            Mau -= 1 * Time.deltaTime;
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

        // Drains 2 per second with HealthPla.TruNhiuMau, after the hurt1 block in the same frame;
        // with hu2 = 1.5, one hit costs about 3 Mau.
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
    /// localScale.x is negative after this flip; code that moves the body in its facing reads only
    /// that sign.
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
    /// Sends the state flags and the absolute horizontal speed to the Animator parameters.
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

    private void Movve()
    {
        // roll runs from 1 to 149, since the upper bound is excluded. Walk 10/149, stop 4/149, and
        // jump or each skill 1/149 per frame.
        int roll = Random.Range(1, 150);
        // att is last frame's value, so an ongoing attack suppresses every roll outcome.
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
            // Stops only on the ground, leaving air drift alone.
            if (roll > 10 && roll < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }


            if (roll == 80)
            {
                Jumpp();
            }
            // Skill rolls landing before their cooldown ends do nothing that frame.
            if (roll == 20)
            {
                if (t1 >= max1)
                {
                    Skill1();
                }
            }
            if (roll == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (roll == 40)
            {
                if (t3 >= max3)
                {
                    // The stop happens even if Skill3 rejects the start because the body is
                    // airborne or another skill is active.
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
    }

    /// <summary>
    /// On the ground a call runs both branches and spends the air jump at once; Update then clears
    /// doubleJump while the body is still grounded. Falling off an edge keeps one air jump. Skill 3
    /// disables jumping.
    /// </summary>
    public void Jumpp()
    {
        if (ground && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (doubleJump == false && !sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;

        }
    }

    /// <summary>
    /// Runs every frame the attack line hits; sets att and steps forward at speed / 4, 2.5 when
    /// speed is 10.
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
    /// Needs ground, no hurt and skill 2 off; resets t1. Outside skill 3 a dash follows after 0.3
    /// seconds; under skill 3 the body leaps at once with speed / 2 across and 18 up.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk2)
        {
            t1 = 0;
            if (!sk3)
            {
                sk1 = true;
                StartCoroutine(Skill1Effect());
            }
            else
            {
                sk1 = true;
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed / 2, 18f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 18f);
                }
            }

        }
    }

    /// <summary>
    /// Uses the speed and facing current after the wait.
    /// </summary>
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

    /// <summary>
    /// Sets only the flag and cooldown; Update times skill 2 and applies its speed lock.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk1)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    /// <summary>
    /// Has no hurt check, unlike the other skills; spawns skil3 at the probe and switches to
    /// ani[1].
    /// </summary>
    public void Skill3()
    {
        if (ground && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
            Instantiate(skil3, cek.transform.position, Quaternion.identity);
            myanim.runtimeAnimatorController = ani[1];
        }
    }



    /// <summary>
    /// Each tag sets hurt with one drain state. For "danh1" and "cau1" the roll is 1 to 8: a 1 sets
    /// die and throws the body away from the collider by speed and jumpHigh, and any other roll
    /// pushes it away by speed / 2 with vertical velocity zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            // Only "danh1" plays a sound, using this object's AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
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
            {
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
            else
            {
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

        // Sets hurt2 and die with no push.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Pushes a fixed 10 sideways, independent of speed, plus jumpHigh upward.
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
    /// Repeats the "box1" hit every physics step of the overlap, so hurt2 and die return right
    /// after they time out.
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
    /// A solid "cau1" contact reacts like the trigger hit, without sound.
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
            else
            {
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

    /// <summary>
    /// Repeats each physics step while touching, so the one-in-eight die roll and the push recur,
    /// while ht2 runs on without reset.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
            else
            {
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
}
