/*
 * Drives a computer-controlled fighter that turns toward the object tagged "pla" and acts on its
 * own. Each Update ages the skill cooldowns and the start delay demm, sends state to the Animator,
 * and lets Movve roll random walks, stops, jumps and skills. Movve runs only once demm passes 3
 * and while not hurt, not in sk3 and not chet. Two linecasts against mas set sight and sightAtt,
 * and sightAtt keeps Attackk running. Collider callbacks set hurt1, hurt2 and die and apply
 * knockback, and Update drains Mau while those flags last, with chet and Skill3 working through
 * the static HealthEne.Mau and HealthPla.Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HidaEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Found by the "pla" tag in Start and read every Update to pick the facing side.
    /// </summary>
    public GameObject plaa;

    bool R, L;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    /// <summary>
    /// Set on every frame in which sightAtt holds and cleared on the others; Movve takes no random
    /// action while it is true.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform cek1;
    public GameObject skil1;

    /// <summary>
    /// While true, Movve and Jumpp do nothing and every hit except "bay" is ignored; Update clears
    /// it once demSkil3 passes one second.
    /// </summary>
    public bool sk3;
    public float demSkil3;


    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Start delay in seconds. It grows only while below 3, and Movve runs only once it is above 3,
    /// so the fighter waits roughly three seconds before acting on its own.
    /// </summary>
    public float demm;

    /// <summary>
    /// Seconds since each skill last fired. A skill becomes eligible once its timer reaches the
    /// matching max.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the combined stun flag. hurt1 and hurt2 are separate drains, timed by ht1 against
    /// hu1 and ht2 against hu2.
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
    // Start is called before the first frame update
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
        if (demm<3)
        {
            demm += Time.deltaTime;
        }
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Animm();

        // chet follows the shared HealthEne.Mau, not this object's own Mau, and nothing here
        // clears it again.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt&&!sk3&&demm> 3 && !chet)
        {
            Movve();
        }

        // ground is recomputed after Animm and Movve have run, so both of them see the previous
        // frame's value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        

        // A new coroutine starts every frame, so each flip lands half a second after its
        // comparison. The resulting sign of localScale.x is what Movve and Attackk read as the
        // forward direction.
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

        // While hurt, the linecasts are skipped, so sight and sightAtt keep their last values.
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

        if (sk3)
        {
            

            demSkil3 += Time.deltaTime;
            // Example: at 60 frames per second demSkil3 passes 1 after about 61 frames.
            // HealthPla.Mau then loses 9 once and sk3 ends.
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                HealthPla.Mau -= 9;
                sk3 = false;
            }
        }
        else
        {
            // Resetting the counter here makes each Skill3 start counting from zero.
            demSkil3 = 0;
        }

        // The drains cost Mau 1 or 2 per second. When one drain ends, hurt and die take the other
        // drain's state, so both clear only once neither is running. For example, with hu1 = 0.5
        // and hurt2 off, hurt ends after just over half a second.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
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

        if (hurt2)
        {
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruMau();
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
    /// Copies the flags to Animator parameters of the same names, except sk3, which feeds "skil3".
    /// speed is the absolute horizontal velocity.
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
    /// Waits 0.5 s and then sets the facing. The 2.5 magnitude keeps the sprite's size, and the
    /// sign picks the side.
    /// </summary>
    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.5f, 2.5f, 1f);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.5f, 2.5f, 1f);
    }

    void Movve()
    {
        // Random.Range with ints excludes the upper bound, so roll runs from 1 to 149. Each frame
        // there is a 10/149 chance to walk, a 4/149 chance to stop and a 1/149 chance for each of
        // jump and the three skills.
        int roll = Random.Range(1, 150);
        // Repeats the caller's hurt check and adds att, so no random action runs during an attack.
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
            // Rolls 11 to 14 stop horizontal motion only on the ground, so airborne momentum is
            // left alone.
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            // A skill fires only when its roll matches and its cooldown has elapsed. Skill1 and
            // Skill2 also need ground and not hurt, so a matching roll in the air is simply lost.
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
    /// Sets the upward speed to jumpHigh. A grounded call passes both checks and sets doubleJump,
    /// which Update clears again while ground holds. An airborne call allows one more jump until
    /// the fighter lands.
    /// </summary>
    public void Jumpp()
    {
        if (ground&&!sk3)
        {

            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!doubleJump&&!sk3)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Sets att and pushes forward at a quarter of speed, in the direction given by the sign of
    /// localScale.x.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x>0)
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
        if (ground&&!hurt)
        {
            t1 = 0;
            myanim.SetTrigger("skil1");
            // Spawns the skil1 prefab at cek1 with no rotation and without parenting it to this
            // object.
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);
            
        }
    }

    public void Skill2()
    {
        if (ground&&!hurt)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
        }
    }
    /// <summary>
    /// Needs only ground, unlike the other two skills. sk3 then blocks movement and most hits until
    /// Update ends it.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Each hit sets hurt and one drain flag. The knockback sign depends on which side of the
        // hitter this object stands, so it is always pushed away.
        if (col.tag == "danh"&&!sk3)
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // roll runs from 1 to 8, so a hit has a 1-in-8 chance to become a launch: 10 sideways and
            // jumpHigh up. Otherwise it is a flat push of 5 away from the hitter.
            int roll = Random.Range(1, 9);
            if (roll==1)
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

        // Uses the same roll and knockback as "danh", but starts the faster hurt2 drain and plays
        // no sound.
        if (col.tag == "cau"&&!sk3)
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
        // Sets die with no knockback. OnTriggerStay2D repeats this on every physics step, so hurt2
        // stays set for as long as the overlap lasts.
        if (col.tag == "box"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // This check is not gated by sk3, so the hit lands even during Skill3, and it always
        // launches.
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

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    /// <summary>
    /// Handles non-trigger colliders tagged "cau", with the same roll and knockback as the trigger
    /// version.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau"&&!sk3)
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
