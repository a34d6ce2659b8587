/*
 * Runs a computer-controlled fighter that targets the object tagged "ene". After a start delay of
 * about 3 s, Update calls Movve every frame to roll a random action. It also turns toward the
 * target after half a second, casts two sight lines against mas, and attacks while the
 * stat-to-attt line hits. Skills spawn effect prefabs and set sk1 or sk3, which pause Movve for
 * about one second. Damage comes from the same tags as in Hashi, with the same hurt1 and hurt2
 * drain timers, but no skill blocks it here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NagatPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// plaa is found by tag "ene" in Start; Update, Movve and Dauu read its position.
    /// </summary>
    public GameObject khoi1, khoi2, plaa;
    private bool R, L;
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
    public Transform cek1, cek3;
    public GameObject skil2, skil3;
    /// <summary>
    /// While either lock is true, Update skips Movve; each lock clears after just over 1 s.
    /// </summary>
    public bool sk1, sk3;
    public float demSkil1, demSkil3;
    /// <summary>
    /// stat is the shared origin of both sight lines; endd and attt are their ends.
    /// </summary>
    public Transform stat, endd, attt;
    public bool sight, sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Counts up from 0 and stops growing once it reaches 3; Movve runs only when demm is above 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Movve fires a skill only when its clock has reached the matching max; the skill then resets
    /// that clock to 0.
    /// </summary>
    public float t1, t2,t3,max1,max2,max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0; t2 = 0;t3 = 0;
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
        if (HealthPla.Mau <=0)
        {
            chet = true;
        }
        // chet also stops the random actions for good, since nothing here clears it.
        if (!hurt && !sk1 && !sk3 && demm > 3&&!chet)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // A coroutine starts every frame and each sets the scale 0.5 s later, so facing follows
        // where the target was half a second earlier.
        if ((transform.position.x > plaa.transform.position.x) )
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
        // The sight lines keep their last values while hurt; no attack runs while hurt or dead.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            // The RaycastHit2D converts to true when any collider on mas lies on the segment.
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);


            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        
    

        // Attackk repeats every frame the attack line hits, so att and the lunge are reapplied
        // each frame; att clears on the first frame without a hit.
        if (sightAtt && !hurt && !chet)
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
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // sk3 is set by both Skill2 and Skill3 and shares this single countdown.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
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

            // Mau falls by 1 per second for hu1 seconds; when the timer ends, hurt and die stay
            // true only if hurt2 is still running.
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
        // hurt2 drains at twice the rate of hurt1; both timers can run at once, and the shared hurt
        // state ends when both have expired.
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
        yield return new WaitForSeconds(0.5f);
        // Negative x scale faces left; Movve and Attackk take direction from this sign.
        transform.localScale = new Vector3(-2.5f, 2.5f, 1f);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.5f, 2.5f, 1f);
    }
    void Animm()
    {
        // The strings must match the Animator controller's parameter names.
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {
        // Random.Range with ints excludes 150, so roll is 1..149 and each branch's chance is its band
        // width out of 149. For example, 1..10 gives a 10 in 149 chance of walking, and 80 gives a
        // 1 in 149 chance of jumping.
        int roll = Random.Range(1, 150);
        // While the attack line hits, att is true every frame, so no rolled action runs during an
        // attack.
        if (!hurt && !att)
        {
            if ((roll >= 1) && (roll <= 10))
            {
                // Movve runs every frame, so these are per-frame chances: at 60 fps the 1-in-149
                // jump fires about every 2.5 s on average.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Rolls 11 to 14, a 4 in 149 chance, stop the character, but only on the ground.
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }

            // Rolls 21 to 24 are a 4 in 149 chance, taken only once t1 has reached max1.
            if (roll > 20 && roll < 25 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            // Rolls 31 to 37 are a 7 in 149 chance; Skill2 further needs ground, no attack and no
            // hurt.
            if (roll > 30 && roll < 38 && t2 >= max2)
            {
                Skill2();
            }

            // Rolls 41 to 44 trigger Skill3 only within 8 units of plaa horizontally; any roll
            // outside every band does nothing and keeps the current velocity.
            if (roll >40 && roll < 45)
            {
                if (Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8)
                {
                    if (t3 >= max3)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill3();
                    }
                }
            }
        }
    }
    public void Jumpp()
    {
        // On the ground both branches may run with the same upward speed; in the air only the
        // second can, once, until ground clears doubleJump.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        att = true;
        // The lunge is a quarter of speed in the facing direction: speed 8 gives 2.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        if (!hurt)
        {
            // sk1 pauses Movve for about 1 s, while khoi1 and skil1 spawn together at cek1.
            sk1 = true;
            t1 = 0;
            Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);

        }
    }
    public void Skill2()
    {
        if ((ground == true) && !att && !hurt)
        {
            // Skill2 locks with sk3 rather than sk1, so it shares Skill3's 1-second countdown.
            sk3 = true;
            t2 = 0;
            Instantiate(khoi2, transform.position, Quaternion.identity);
            Instantiate(skil2, transform.position, Quaternion.identity);

        }

    }
    public void Skill3()
    {
        if (!hurt && ground == true)
        {
            sk3 = true;
            t3 = 0;
            // The coroutine reads cek3's position at each spawn, so skil3 appears where cek3 is
            // 0.1 s after khoi2.
            StartCoroutine(Skill3Effect());
        }
    }

    IEnumerator Skill3Effect()
    {
        Instantiate(khoi2, cek3.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }

    public void Dauu()
    {
        // The int range 1..8 excludes 9, so roll == 1 has a 1 in 8 chance.
        int roll = Random.Range(1, 9);
        // The push is taken relative to plaa. A launch uses ±speed sideways with jumpHigh upward;
        // otherwise the push is half speed with y set to 0, so speed 10 gives 5.
        if (roll == 1)
        {
            die = true;
            if (transform.position.x > plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else if (transform.position.x <= plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        else
        {
            if (transform.position.x > plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else if (transform.position.x <= plaa.transform.position.x)
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Unlike Hashi, the knockback scales with speed: ±speed on a launch and ±speed/2
        // otherwise; bay1 below uses a fixed 10.
        if (col.tag == "danh1")
        {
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
                else if (transform.position.x <= col.transform.position.x)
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
                else if (transform.position.x <= col.transform.position.x)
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
                else if (transform.position.x <= col.transform.position.x)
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
                else if (transform.position.x <= col.transform.position.x)
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // box1 sets die and hurt2 without knockback; OnTriggerStay2D repeats this for as long as
        // the overlap lasts.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else if (transform.position.x <= col.transform.position.x)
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
                else if (transform.position.x <= col.transform.position.x)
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
                else if (transform.position.x <= col.transform.position.x)
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
    private void OnCollisionStay2D(Collision2D col)
    {
        // The roll repeats on every physics step of contact, so a launch grows likely over time:
        // the chance of none in 10 steps is (7/8)^10, about 0.26.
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
                else if (transform.position.x <= col.transform.position.x)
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
                else if (transform.position.x <= col.transform.position.x)
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
}
