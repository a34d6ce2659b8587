/*
 * Runs a computer-controlled fighter. After a three-second start delay, Update rolls a random
 * action every frame, turns toward the object tagged pla half a second late, and attacks whenever
 * a linecast toward attt hits the mas layers. Jumps, attacks, skills and hit handling largely
 * match the player fighter. Nothing locks control here; instead sk1, sk3, hurt and chet pause the
 * random movement. Hits come from the unsuffixed tags danh, cau, box and bay, and Update drains
 * both the local Mau and the static HealthEne value, whose reaching zero sets chet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KisamEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject song;
    /// <summary>
    /// Found once in Start by the pla tag. Update reads its position every frame, so it must exist
    /// in the scene when Start runs.
    /// </summary>
    public GameObject plaa;
    bool R;
    bool L;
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
    public GameObject skil2;

    public GameObject skil3;

    public bool sk1;
    public bool sk3;

    public float demSkil1;
    public float demSkil3;
    /// <summary>
    /// Seconds since start, counted to just past 3 and then frozen; Movve runs only after it
    /// exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Linecast endpoints: stat to endd gives sight and stat to attt gives sightAtt, both tested
    /// against the layers in mas.
    /// </summary>
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Seconds since each skill last fired. Movve starts a skill only once its timer reaches max1,
    /// max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the combined stagger flag, while hurt1 and hurt2 are the light and heavy windows
    /// lasting hu1 and hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die;

    public bool chet;

    public float Mau;
    public float mauMax;
    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime; 
        Animm();
        
        if (HealthEne.Mau<=0)
        {
            chet = true;
        }
        
        // Random movement pauses during the skill 1 and skill 3 windows, while hurt, before the
        // start delay ends, and after defeat.
        if(sk1==false && sk3==false && hurt==false && demm>3 && chet==false)
        {
                    Movve();
        }
        

        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

       
        
        // A new turn coroutine starts every frame, and each applies its facing 0.5 s later, so a
        // turn shows half a second after the player crosses sides.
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
        // The sight results keep their last values while hurt; no attack runs while hurt or dead.
        if (hurt == false)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk fires every frame the attack line hits, so att drops only through the else
        // branch, once the line stops hitting or a hurt or defeat state begins.
        if (sightAtt && hurt == false && chet == false)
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
            if (demSkil1 > 1)
            {
                // Ending skill 1 returns no control here, since none was taken.
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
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
            // Light hurt takes one unit of Mau per second and calls HealthEne.TruMau once per
            // frame for hu1 seconds.
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // die and hurt stay on only if the heavy window is still running.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            // Heavy hurt drains Mau twice as fast and calls HealthEne.TruNhiuMau once per frame
            // for hu2 seconds.
            Mau -= (2 * Time.deltaTime);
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
    IEnumerator TurnLeft()
    {
       
        
            // The new facing lands half a second after this coroutine starts; Movve and Attackk
            // read its sign.
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3f, 1f);
    }
    IEnumerator TurnRight()
    {
       
        
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3f, 3f, 1f);
      
    }
    void Animm()
    {       
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Random.Range with ints excludes 150, so roll is 1-149: 1-10 walks forward, 11-14 stops when
    /// grounded, 20, 30 and 40 try skills 1-3 off cooldown, 80 jumps, and any other value keeps the
    /// current velocity. At one roll per frame, a value like 20 comes up about every 149 frames,
    /// roughly 2.5 s at 60 frames per second. A set att blocks all of this.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 150);
        if (hurt == false && att==false)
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

            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }
            if (roll == 20 && t1 >= max1)
            {
                // Horizontal speed is zeroed before skills 1 and 3, so the fighter stands still
                // while casting.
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
    /// On the ground both branches run in one call and raise doubleJump, which Update clears on the
    /// next grounded frame. In the air only the second branch applies, once per airtime.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (doubleJump == false)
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
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);

        }
    }
    /// <summary>
    /// Sets no flag that pauses Movve, so random movement continues through the two-hit burst.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false)
        {
            t2 = 0;
            StartCoroutine(Skill2Effect());
        }
    }
    IEnumerator Skill2Effect()
    {
        if (hurt == false)
        {
            Attackk();
            Instantiate(skil2, cek2.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            Instantiate(skil2, cek2.transform.position, Quaternion.identity);
        }
       
    }
    /// <summary>
    /// Not gated by hurt here. If hurt is set, Skill3Effect spawns nothing, but sk3 still pauses
    /// movement for three seconds.
    /// </summary>
    public void Skill3()
    {
        if (ground == true )
        {
            sk3 = true;
            t3 = 0;
            StartCoroutine(Skill3Effect());
        }
    }
    /// <summary>
    /// Spawns song twice and skil3 fifteen times at the current position, 0.1 s apart, about 1.5 s
    /// in all.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        if (hurt == false)
        {
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);

            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(skil3, transform.position, Quaternion.identity);
        }
        
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        // danh is a light hit with sound and a one-in-eight knockdown, since Random.Range(1, 9)
        // gives 1-8.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Knockback pushes away from the hitter. Example with speed 6: a knockdown gives
                // (±6, jumpHigh), otherwise (±3, 0).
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
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Heavy hit with the same roll and push as danh, but with no sound.
        if (col.tag == "cau")
        {

            hurt = true;
            hurt2 = true;
            int roll =Random.Range(1, 9);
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
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Heavy knockdown with no push; OnTriggerStay2D repeats it every physics step while
        // overlapping.
        if(col.tag=="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a knockdown, launched with a fixed horizontal speed of 10.
        if(col.tag=="bay")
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
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "cau")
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
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    /// <summary>
    /// Staying in contact with a cau body rerolls every physics step, each roll with its own
    /// one-in-eight knockdown chance, and keeps setting hurt2. ht2 is not reset, so the window
    /// still ends after hu2 seconds unless the contact sets it again.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
