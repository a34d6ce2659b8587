/*
 * Runs a computer-controlled 2D fighter. After a start delay of about three seconds, each frame
 * rolls a random number to walk, stop, jump or use one of three skills, and the fighter turns to
 * face the object tagged "ene". It attacks whenever a linecast toward attt hits the mask mas.
 * Skills and hits share state through flags: sk1 and sk3 hold the body at or below y 0, while
 * hurt, hurt1, hurt2 and die block actions and are copied to the Animator by Animm. Triggers and
 * collisions set the hurt flags and knock the body away from the source, and Update drains Mau and
 * calls HealthPla while each hurt timer runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class KoNaPla : MonoBehaviour
{
    //Components,
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;

    //Status
    bool R;
    bool L;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Refreshed each frame by a circle of radius 0.1 at cek against las. Skill1, Skill2 and the
    /// stop band in Movve all need it.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once Jumpp has spent the jump. Update clears it whenever ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;



    public GameObject skil1;
    /// <summary>
    /// Spawn points: skil1 copies appear at cek1 and cek11, skil2 at cek2 and skil3 at cek3.
    /// </summary>
    public Transform cek1;
    public Transform cek11;
    public Transform cek2;
    public Transform cek3;
    public GameObject skil2;
    public GameObject skil3;
    /// <summary>
    /// While either flag is set, Movve is skipped and Update pins y at or below zero. sk1 lasts
    /// until demSkil1 passes 3 s and sk3 until demSkil3 passes 2 s.
    /// </summary>
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;

    public Transform stat;
    public Transform endd;
    /// <summary>
    /// Linecasts run from stat to endd for sight and from stat to attt for sightAtt, both against
    /// mas.
    /// </summary>
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Start-up delay. Update counts it to just past 3, and Movve only runs after that.
    /// </summary>
    public float demm;


    /// <summary>
    /// Seconds since each skill was last used. Movve only picks a skill once its t reaches the
    /// matching max, and the Skill methods reset it to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// Set by any hit. While true it blocks Movve, the linecasts, the normal attack and every
    /// skill, and it stays set until both hurt timers have ended.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Durations in seconds of the hurt1 and hurt2 drains.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;

    public bool chet;

    /// <summary>
    /// Starts at mauMax. It falls by 1 per second under hurt1 and by 2 per second under hurt2, and
    /// both drains can run at once.
    /// </summary>
    public float Mau;
    public float mauMax;
    private void Start()
    {

        Mau = mauMax;
        demm = 0;

        t1 = 0;
        t2 = 0;
        t3 = 0;

        // Update reads this object's position every frame for facing, and Movve uses it for Skill3
        // range, so an object tagged "ene" has to exist when Start runs.
        plaa = GameObject.FindGameObjectWithTag("ene");


        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        if (demm < 3) demm += Time.deltaTime;


        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();

       

        // No line in this class clears chet. Once HealthPla.Mau is at or below zero, movement and
        // the normal attack stay off.
        if (HealthPla.Mau <= 0) chet = true;

        if (!hurt && !sk1 && !sk3 && demm > 3 && !chet)
        {
            Movve();
        }

        // ground is updated after Movve, so Movve, Jumpp and the skills see the previous frame's
        // value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        



        // Xoay

        if (transform.position.x > plaa.transform.position.x)
        {
            // A new coroutine starts every frame, so the flip lands 0.5 s after the frame that saw
            // the side. The sign of localScale.x then sets the direction of walking and of the
            // attack push.
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }






        // Landing gives back the jump that Jumpp spends.
        if (ground) doubleJump = false;


        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            // Both casts are skipped while hurt, so sight and sightAtt keep their last values
            // during a hit.
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }





       





        // Đánh Thường
        if (sightAtt && !hurt && !chet)
        {

            // Movve ran earlier in this frame. The att set here therefore blocks Movve's random
            // actions from the next frame on.
            Attackk();


        }
        else
        {
            // att drops whenever the line is clear or the fighter is hurt or down, which frees
            // Movve on the next frame.
            att = false;
        }

        // Skill 1
        if (sk1)
        {
            // With gravity off after Skill1, this clamp caps the rise from Jumpp at y 0.
            if (transform.position.y > 0) transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            demSkil1 += Time.deltaTime;
            // Only the hold ends here; Skill1Effect turns gravity back on.
            if (demSkil1 > 3)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            // Reset while idle, so each use counts from zero.
            demSkil1 = 0;
        }




        // Skill 3

        if (sk3)
        {
            if (transform.position.y > 0) transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                // Skill3Effect turns gravity off, and for that skill this is the only place it
                // comes back.
                mybody.gravityScale = 3;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }


        // Hutred;
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            // Called every frame the drain runs, not once per hit.
            HealthPla.TruMau();
            


            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // When this timer ends, hurt and die stay set only if the hurt2 timer is still
                // running. Example with hu1 = hu2 = 1: danh1 hits at 0 s and cau1 at 0.2 s. At 1 s
                // hurt1 ends but hurt stays true. At 1.2 s hurt2 ends with hurt1 already false, so
                // hurt and die clear.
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
                // Mirror of the hurt1 case, keeping hurt and die only if hurt1 still runs.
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
        // Writes a magnitude of 2.6 whatever the scale was before. TurnRight does the same.
        transform.localScale = new Vector3(-2.6f, 2.6f, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.6f, 2.6f, 1);
    }





    /// <summary>
    /// Runs before this frame's ground and attack checks, so the Animator gets last frame's ground
    /// and att.
    /// </summary>
    void Animm()
    {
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
        // Random.Range with ints excludes the maximum, so roll runs from 1 to 149. Each band below is
        // a per-frame chance: walking covers 10 of 149 values, a jump only 1. The unmatched values
        // mean the fighter does nothing that frame.
        int roll = Random.Range(1, 150);
        if (!hurt && !att)
        {
            // The sign of localScale.x, set by TurnLeft and TurnRight, picks the walking
            // direction.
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

            // Stopping needs ground, so an airborne fighter keeps its horizontal speed.
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }

            // Skill bands act only once their cooldown has run out. Before that, those rolls do
            // nothing.
            if (roll > 20 && roll < 25 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (roll > 30 && roll < 38 && t2 >= max2)
            {
                Skill2();
            }
            if (roll > 40 && roll < 45)
            {
                // Skill3 also needs the "ene" object within 8 units horizontally.
                if (Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8 && t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);//mất trôi
                    Skill3();
                }

            }
        }
        }



    /// <summary>
    /// On the ground both blocks run, set the same upward speed and spend doubleJump. In the air
    /// only the second block can run, so one more jump is allowed until Update clears doubleJump on
    /// landing.
    /// </summary>
    public void Jumpp()
    {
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
        if (transform.localScale.x > 0)
        {
            // Pushes forward at a quarter of speed for every frame the attack line hits.
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }
    /// <summary>
    /// Needs ground and no hurt. It resets the cooldown, jumps, then turns gravity off, so the body
    /// rises until the y 0 clamp in Update stops it.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt)
        {
            t1 = 0;
            Jumpp();
            mybody.gravityScale = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }

    }

    /// <summary>
    /// After 0.5 s it spawns a pair of skil1 copies at cek1 and cek11, then nineteen more pairs 0.1
    /// s apart. That is 20 pairs over 2.4 s, finishing inside the 3 s sk1 hold. Gravity returns to
    /// 3 only after the last pair.
    /// </summary>
    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.5f);

        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);
        Instantiate(skil1, cek1.transform.position, Quaternion.identity);
        Instantiate(skil1, cek11.transform.position, Quaternion.identity);


        mybody.gravityScale = 3;
    }

    /// <summary>
    /// Needs ground and no hurt. It fires the animator trigger at once and spawns skil2 at cek2 0.3
    /// s later. No hold flag is set, so Movve keeps running during it.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt)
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
    /// Also works in the air. It clears horizontal speed and launches upward at 1.5 times jumpHigh,
    /// and sk3 then holds the body at or below y 0 for 2 s.
    /// </summary>
    public void Skill3()
    {
        if (!hurt)
        {

            t3 = 0;
            mybody.velocity = new Vector2(0, jumpHigh * 1.5f);
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }
    }

    IEnumerator Skill3Effect()
    {
        // Runs before the first yield, so gravity is already off when StartCoroutine returns to
        // Skill3.
        mybody.gravityScale = 0;
        yield return new WaitForSeconds(0.1f);
        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }





    /// <summary>
    /// danh1 and bay1 start the hurt1 drain; cau1 and box1 start hurt2. For danh1 and cau1,
    /// Random.Range(1, 9) yields 1 to 8. On a 1 (a 1 in 8 chance) die is set and the fighter is
    /// launched up at jumpHigh and away from the hitter at full speed. Otherwise it slides away at
    /// half speed with vertical speed zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            // The AudioSource is looked up on this object on every danh1 hit.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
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
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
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

        // No knockback, but die is always set.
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
                // Knockback uses a fixed horizontal speed of 10 instead of speed.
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
        // Repeats every physics step while overlapping, setting hurt2 again after its timer clears
        // it, so the hurt state lasts until the overlap ends.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Solid contact with cau1 hurts the same way as the trigger case, including the 1 in 8
        // launch.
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
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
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

    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // The roll repeats on every contact step, so staying against a cau1 body keeps hurt2
            // set and gives repeated chances at the launch.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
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
