/*
 * Drives a second computer-controlled fighter that targets the object tagged "pla", and pairs it
 * with a companion object, Kage, whose Animator follows its attacks and skills. Each frame, Update
 * advances timers, refreshes the ground and linecast checks, and calls either Attackk or
 * AttackThoi. It also counts down the sk1 and sk3 skill phases and drains Mau and the static
 * HealthEne while hurt1 or hurt2 last. Movve rolls a random action only when no skill phase, hurt
 * or defeat is active. Its skills either switch Kage's "sk" animation or start coroutines that
 * spawn projectiles after short delays. The hit handlers set the hurt flags and a knockback
 * velocity, which Update later clears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class SasoriEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Separate object whose Animator receives "att" and "sk"; AttackThoi moves it back to vitri on
    /// every frame without an attack.
    /// </summary>
    public GameObject Kage;
    public GameObject plaa;
    private bool R;
    private bool L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    public bool att;
    /// <summary>
    /// Rest position Kage is pulled to when not attacking.
    /// </summary>
    public Transform vitri;
    public Transform danhh;
    public Transform cek1;

    public GameObject skil2;

    /// <summary>
    /// Three projectile prefabs, each spawned at its matching ce31, ce32 or ce33 position in every
    /// Skill3Effect volley.
    /// </summary>
    public GameObject sk31;
    public GameObject sk32;
    public GameObject sk33;
    public Transform ce31;
    public Transform ce32;
    public Transform ce33;

    /// <summary>
    /// sk1 is true for just over 2 s after Skill1 and blocks Movve; demSkil1 and demSkil3 time the
    /// two phases.
    /// </summary>
    public bool sk1;
    public bool sk3;
    public float demSkil1;
    public float demSkil3;

    /// <summary>
    /// Startup delay: Movve waits until this passes 3 s, and the counter stops growing once it
    /// reaches 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Cooldown clocks, reset by their skills, compared against max1 to max3 in Movve.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1, ht2;
    /// <summary>
    /// chet is set from HealthEne.Mau and never cleared here; die marks a knockdown and also blocks
    /// Attackk and Skill3.
    /// </summary>
    public bool die, chet;
    // Start is called before the first frame update
    public float Mau, mauMax;
    void Start()
    {
        Mau = mauMax;
        demm = 0f;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        // Start overwrites the inspector value, so Update needs an object with this tag or it
        // throws each frame.
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(demm < 3f)
        {
            demm += Time.deltaTime;
        }
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        // Defeat is read from the shared static HealthEne.Mau rather than this object's Mau.
        if (HealthEne.Mau <= 0f)
        {
            chet = true;
        }
        // Both skill phases pause random movement, so no other skill can start while one runs.
        if(sk1 == false && sk3 == false && hurt == false && demm > 3f && chet==false)
        {
            Movve();
        }

        // Ground is updated after Movve, so Movve, Jumpp and the skill ground checks use last
        // frame's value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // One coroutine per frame, each flipping the scale after 0.5 s, so facing trails the
        // opponent's side by half a second.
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
        // While hurt the linecasts are not refreshed, and sight and sightAtt keep their last
        // values.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);


            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // The else branch runs every frame without an attack, so Kage's "att" is cleared and Kage
        // is repositioned continuously.
        if (sightAtt == true && hurt == false && die==false && chet==false)
        {
            Attackk();
           

        }
        else
        {
            AttackThoi();
           
        }

        // Keeps Kage's "sk" animation on until demSkil1 passes 2 s; the counter is zeroed whenever
        // the phase is off.
        if(sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 2)
            {
                demSkil1 = 0f;
                Kage.GetComponent<Animator>().SetBool("sk", false);
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        // Skill 3 blocks movement for just over 3 seconds, which covers the 1.5 s of Skill3Effect volleys.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }

        // Drains 1 unit per second and calls HealthEne.TruMau each frame. After hu1, hurt stays
        // true only if hurt2 still runs, and die survives only if both do.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0f;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // The double-rate drain. With hu2 = 1, about 2 units of Mau are lost before hurt2 clears.
        if (hurt2 == true)
        {
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruNhiuMau();
           
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0f;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }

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
    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {
        // The roll is 1..149. Walking takes 10 values, but each skill needs one exact value (20,
        // 30 or 40), so a given skill is tried on about 1 frame in 149.
        int roll = Random.Range(1, 150);
        if (hurt == false && att == false)
        {
            if (roll >= 1 && roll <= 10)
            {
                if (transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }

            }

            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }

            if (roll == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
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
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
    }

    /// <summary>
    /// Grounded, both branches run and doubleJump becomes true. After walking off an edge the flag
    /// is still false, which allows one jump in the air.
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
    /// <summary>
    /// Sets att here and on Kage, and lunges at a quarter of speed in the facing direction.
    /// </summary>
    public void Attackk()
    {
        att = true;
        Kage.GetComponent<Animator>().SetBool("att", true);

        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// With a maximum step of 1000, MoveTowards places Kage on vitri in one frame unless the two
    /// are more than 1000 units apart.
    /// </summary>
    public void AttackThoi()
    {
        att = false;
        Kage.GetComponent<Animator>().SetBool("att", false);
        Kage.transform.position = Vector3.MoveTowards(Kage.transform.position, vitri.transform.position, 1000f);
    }
    /// <summary>
    /// Spawns nothing itself; it only starts Kage's "sk" animation and the 2-second sk1 phase
    /// counted in Update.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
           
            t1 = 0f;
            Kage.GetComponent<Animator>().SetBool("sk", true);
           sk1 = true;
           
        }
    }

    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            
            t2 = 0f;
            // The skil2 spawn happens 0.2 s later inside the coroutine.
            StartCoroutine(Skill2Effect());
        }
    }

    /// <summary>
    /// hurt is checked only when the coroutine starts, so a hit during the 0.2 s wait does not
    /// cancel the spawn.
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
    /// Requires ground, no hurt and no knockdown. Update then holds sk3 for just over 3 s.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && die == false)
        {
            
            t3 = 0f;
            sk3 = true;
            StartCoroutine(Skill3Effect());
        }
    }

    /// <summary>
    /// Eight volleys of three spawns, 0.1 s then 0.2 s apart. Positions are read at each volley, so
    /// later volleys follow wherever ce31 to ce33 are at that moment. hurt is checked only once at
    /// the start, so a hit mid-sequence does not stop the volleys.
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
        }
    }
    /// <summary>
    /// The same 1 in 8 knockdown roll as the hit handlers. The push direction is taken from plaa
    /// rather than a collider, and no hurt flags are set.
    /// </summary>
    public void Dauu()
    {
        int roll = Random.Range(1, 9);
        if(roll == 1)
        {
            die = true;
            if (transform.position.x > plaa.transform.position.x)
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
            if (transform.position.x > plaa.transform.position.x)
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
    /// Random.Range(1, 9) yields 1..8. On a 1 the body is knocked down and thrown away from the
    /// collider at full speed and jumpHigh. Otherwise it slides away at half speed with its
    /// vertical speed zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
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



        // The same roll as "danh", but it starts the double-rate hurt2 drain and plays no sound.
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

        // Sets the flags with no knockback. OnTriggerStay2D re-applies them while overlapping, so
        // the effect comes back after hu2 ends.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a knockdown, with a fixed horizontal push of 10 in place of speed.
        if (col.tag == "bay")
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
    /// The same "cau" response when the contact is a solid collision instead of a trigger.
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
    /// Re-rolls on every physics step of contact, so a long contact makes a knockdown ever more
    /// likely.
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
