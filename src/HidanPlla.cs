/*
 * Drives a computer-controlled fighter that shares Hidan1's hit tags and HealthPla.Mau. It turns
 * toward the object tagged "ene", and its Skill3 lands on HealthEne.Mau. Each Update ages the
 * cooldowns and the start delay demm, updates the Animator, and lets Movve pick random actions
 * once demm passes 3. It also linecasts against mas to set sight and sightAtt, keeps Attackk
 * running while sightAtt holds, and runs the hurt drains. Facing is set by delayed coroutines and
 * read back through the sign of localScale.x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HidanPlla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Found by the "ene" tag in Start and compared against every Update to choose the facing side.
    /// </summary>
    public GameObject plaa;

    bool R, L;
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

    /// <summary>
    /// While true, Movve and Jumpp are skipped and every hit except "bay1" is ignored; Update ends
    /// it after one second.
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
    /// Grows only while below 3, and Movve waits until it is above 3, giving a start delay of about
    /// three seconds.
    /// </summary>
    public float demm;

    /// <summary>
    /// Seconds since each skill last fired, compared against max1, max2 and max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks Movve and the linecasts. hurt1 and hurt2 are separate drains measured by ht1 and
    /// ht2 against hu1 and hu2.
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

        plaa = GameObject.FindGameObjectWithTag("ene");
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

        // chet comes from the shared HealthPla.Mau, so it is set whenever that value reaches zero,
        // and nothing here clears it.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt&&!sk3&&demm> 3 && !chet)
        {
            Movve();
        }

        // Measured after Movve has run, so Movve's ground checks use the previous frame's value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        

        // Starts a fresh coroutine each frame. The turn lands half a second after the comparison,
        // which also sets the forward direction for Movve and Attackk.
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

        // Skipped while hurt, so sight and sightAtt hold their last values during a stun.
        if (!hurt)
        {
            Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);

            sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

            
        }

        // While the line to attt hits mas, Attackk keeps att set and creeps forward at speed/4;
        // otherwise att drops at once.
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
            // Example: with frames of 0.02 s, demSkil3 passes 1 after about 51 frames, then
            // HealthEne.Mau loses 9 once and sk3 ends.
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                HealthEne.Mau -= 9;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Drains Mau by 1 per second for hurt1 and 2 per second for hurt2. When one drain ends,
        // hurt and die copy the other drain's state, so both stay on until every drain is done.
        // Example: hurt1 and hurt2 both on with hu2 = 1 keeps hurt set for about one second even
        // if hu1 ends earlier.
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
            HealthPla.TruMau();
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
    /// Mirrors the flags into Animator parameters; sk3 goes to "skil3", and speed is the absolute
    /// horizontal velocity.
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
    /// Waits half a second, then sets the sign of localScale.x while keeping its magnitude of 2.5.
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
        // roll runs from 1 to 149. Each frame there is a 10/149 chance to walk, a 4/149 chance to
        // stop on the ground and a 1/149 chance for the jump and for each skill.
        int roll = Random.Range(1, 150);
        // No random action runs while att is set, so walking and skills wait until sightAtt is
        // lost.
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
            // Rolls 11 to 14 stop the fighter only on the ground.
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            // The roll and the cooldown must both match, and Skill1 and Skill2 also require ground
            // and not hurt, so a matching roll in the air is lost.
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
    /// Sets the vertical speed to jumpHigh. A grounded call also passes the second check and sets
    /// doubleJump, which Update clears while ground holds, leaving one extra jump in the air.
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
    /// Sets att and pushes forward at a quarter of speed in the direction of the current facing.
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
            // Spawns the skil1 prefab at cek1 with no rotation, not parented to this object.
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
    /// Needs only ground. sk3 then stops Movve and most hits until Update ends it.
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
        // The roll runs from 1 to 8, so one hit in eight becomes a launch of 10 sideways and
        // jumpHigh up. Any other roll gives a flat push of 5, always away from the hitter.
        if (col.tag == "danh1"&&!sk3)
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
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

        // Same roll and knockback as "danh1", but starts the faster hurt2 drain and plays no
        // sound.
        if (col.tag == "cau1"&&!sk3)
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
        // Sets die without knockback. OnTriggerStay2D keeps repeating this while the overlap
        // lasts.
        if (col.tag == "box1"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Not gated by sk3, so it lands during Skill3 too, and it always launches.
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
        if (col.tag == "box1"&&!sk3)
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    /// <summary>
    /// Handles non-trigger colliders tagged "cau1", with the same roll and knockback as the
    /// trigger.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1"&&!sk3)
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
