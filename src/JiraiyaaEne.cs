/*
 * Runs a 2D fighter that acts on its own. Each frame it advances its timers, turns toward the
 * object tagged "pla", probes the ground and two sight lines, and, after a 3 second start delay,
 * rolls a random number to walk, stop, jump or start one of three skills. Skill state lives in the
 * sk1–sk3 flags and their demSkil timers, which Update advances and clears, and Animm copies the
 * flags to the Animator. The trigger and collision callbacks only set hurt, hurt1, hurt2 and die
 * and push the body; Update then drains Mau and clears those flags when their timers run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JiraiyaaEne : MonoBehaviour {

    /// <summary>
    /// ani[0] is restored when skill 3 ends and ani[1] is set when it starts, so the array needs at
    /// least two entries.
    /// </summary>
    public RuntimeAnimatorController[] ani; 

    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found by tag "pla" in Start; its x position decides which way this body turns each frame.
    /// </summary>
    public GameObject plaa;

    private bool R;
    private bool L;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Recomputed in every Update from a 0.1 radius circle at cek against the las layers.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once the air jump is spent; Update clears it on any frame where ground is true.
    /// </summary>
    public bool doubleJump;

    /// <summary>
    /// Ground probe point; the skill 3 object is also spawned here.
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
    /// Start delay: counts up to 3 seconds, and Movve is only called once it is past 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Both sight lines start at stat: the line to endd sets sight and the line to attt sets
    /// sightAtt, which triggers Attackk.
    /// </summary>
    public Transform stat;
    public Transform endd;
    public Transform attt;

    public bool sight;
    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Skill cooldowns, counted up every frame and reset to 0 when the matching skill starts; a
    /// rolled skill only fires once tN has reached maxN.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and attacks; hurt1 and hurt2 are two drain states lasting hu1 and hu2
    /// seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool  hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// Set by some hits and sent to the Animator; cleared when the hurt state that set it expires,
    /// unless the other hurt state is still running.
    /// </summary>
    public bool die;

    /// <summary>
    /// Set once HealthEne.Mau is 0 or below and never cleared here; it stops movement and attacks.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Local health: starts at mauMax and drains while hurt1 or hurt2 is set, but chet is decided
    /// by HealthEne.Mau, not by this value.
    /// </summary>
    public float Mau, mauMax;

    void Start() {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
     void Update() {

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Animm runs before the rest of Update, so the Animator gets the flags as the previous
        // frame and the physics callbacks left them.
        Animm();

        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet)
        {
            Movve();
        }
        
        // ground is refreshed after Movve, so Movve and the skills it starts see the previous
        // frame's ground value.
        ground = Physics2D.OverlapCircle(cek.transform.position,0.1f, las);
        // A new turn coroutine starts every frame and each applies its flip 0.5 seconds later, so
        // the facing at any moment follows where the target was about half a second before.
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

        // While hurt, sight and sightAtt keep their last values; no attack runs while hurt or dead.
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

        // Skill 1 lasts 1.5 seconds, or 2.5 seconds while skill 3 is active.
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

        // Skill 2 lasts 2 seconds, or 3 seconds under skill 3, where it also zeroes speed and
        // jumpHigh so walking, the attack step, jumps and speed-based knockback all stop.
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
            // Whenever skill 2 is off, speed and jumpHigh are rewritten to 10 and 12 every frame,
            // so Inspector values for them do not last past the first Update. With speed 10,
            // Attackk steps at 10 / 4 = 2.5.
            demSkil2 = 0;
            speed = 10;
            jumpHigh = 12;
        }

        // Skill 3 runs for at least 12 seconds, then ends on the first frame where skill 1, skill
        // 2 and the attack are all off; it hides skil1 and skil2 and restores ani[0].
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

        // hurt1 drains Mau by 1 per second and calls HealthEne.TruMau on every frame it is set.
        // When ht1 passes hu1, hurt and die stay set only if hurt2 is still running, so
        // overlapping hits keep the body hurt until both states end.
        if (hurt1)
        {
            Mau -= 1 * Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Works like the hurt1 block at twice the drain rate, with HealthEne.TruNhiuMau, and runs
        // after it in the same frame. With hu2 = 1, one hit costs about 2 points of Mau.
        if (hurt2)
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

   /// <summary>
   /// The sign of localScale.x is the facing that walking, Attackk, Skill1 and Skill1Effect read.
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
        // Random.Range with ints excludes the top value, so roll runs from 1 to 149. Per frame:
        // 10/149 chance to walk, 4/149 to stop, and 1/149 each to jump or to try skills 1, 2 or 3.
        // The odds are per frame, so the behaviour depends on frame rate.
        int roll = Random.Range(1, 150);
        // att still holds its value from the previous frame here, so while the target is in attack
        // range, walking, jumping and skill rolls are all held back.
        if (!hurt && !att)
        {
           // Walking sets the velocity only on the rolled frame; nothing in this script keeps it
           // there afterwards.
           if (roll>= 1 && roll <= 10)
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
            // Rolls 11 to 14 stop horizontal motion, but only on the ground, so a jump keeps its
            // drift.
            if (roll > 10 && roll <15)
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
            // A skill roll whose cooldown has not run out is lost for that frame.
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
                    // Horizontal velocity is zeroed even when Skill3 then refuses because the body
                    // is airborne or another skill is running.
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
    }

    /// <summary>
    /// From the ground both branches fire in one call, so the jump also sets doubleJump; Update
    /// clears it again on any later frame where ground is still true. Walking off an edge leaves
    /// doubleJump false, which allows one jump in the air. Both branches are blocked while skill 3
    /// is active.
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
    /// Called on every frame that sightAtt holds; it sets att for Animm and Movve and creeps
    /// forward at a quarter of speed in the facing direction.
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
    /// Needs ground, no hurt and skill 2 off, and resets t1. Normally the dash comes 0.3 seconds
    /// later from Skill1Effect; under skill 3 it is an immediate leap, 5 across and 18 up when
    /// speed is 10.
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
    /// Reads speed and facing when the wait ends, not when the skill started.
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
    /// Only sets the flag and the cooldown; the timing and the speed lock of skill 2 are handled in
    /// Update.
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
    /// Unlike skills 1 and 2 it does not check hurt. It spawns a copy of skil3 at the ground probe
    /// and switches to ani[1].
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
    /// Every tag sets hurt and one drain state. For "danh" and "cau", Random.Range(1, 9) returns 1
    /// to 8, so one hit in eight sets die and throws the body away from the collider by speed and
    /// jumpHigh; the others push it away by speed/2 with vertical velocity zeroed. Away is positive
    /// x when this body is to the right of the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            // Only "danh" hits play a sound, from an AudioSource on this same object.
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

        if (col.tag == "cau")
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

        // A "box" hit sets hurt2 and die with no push.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // The sideways push is a fixed 10 rather than speed, so it still moves the body while
        // skill 2 has zeroed speed.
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
    /// Reasserts the box hit on each physics step of the overlap, so when hurt2 times out it is set
    /// again on the next step until the overlap ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    /// <summary>
    /// Solid contact with "cau" reacts like the trigger hit, without sound.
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
    /// Runs on every physics step of a continuing contact, so the one-in-eight die roll and the
    /// push repeat each step, and ht2 keeps counting because no hit resets it.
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
