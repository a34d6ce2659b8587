/*
 * Drives a second 2D fighter with the same movement, jump, attack, hurt and contact rules as
 * Jiraiyya, but different skills. Skill1 spawns song at a fixed world point and locks movement for
 * 1 s. Skill2 lunges and spawns two skil2 objects 0.5 s apart. Skill3 spawns song twice and skil3
 * nine times at the fighter's position over 2.7 s. Movement locks go through activee, which Update
 * and the skill coroutines restore, and ZabuzaControll polls t1 to t3 against max1 to max3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zaBu : MonoBehaviour
{
    // animm va move
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Spawned by Skill1 and Skill3 at the fixed point (0, -4.6, 0.6), not at the fighter.
    /// </summary>
    public GameObject song;
    bool R, L;
    /// <summary>
    /// Gates steering and jumping; Skill1 and Skill2 clear it, and the sk1 timer, the sk3 timer and
    /// Skill2Effect set it back.
    /// </summary>
    public bool activee;
    public float speed, jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    //danh
    public bool att;
    public float attTimer, MaxAttTimer;

    //skills
    public GameObject skil2, skil3;
    /// <summary>
    /// sk1 lasts 1 s and sk3 lasts 3 s, timed by demSkil1 and demSkil3; Skill2 has no flag, so only
    /// t2 marks it.
    /// </summary>
    public bool sk1, sk3;
        
    public float demSkil1, demSkil3;
    /// <summary>
    /// Skill button N shows while tN &gt;= maxN, and using skill N resets tN to 0.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    //hurt
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    //die
    public bool die, chet;

    //máu
    public float Mau, mauMax;

    //dinh
    public bool dinh;

    // Start is called before the first frame update
    void Start()
    {
        // Mau drains during hurt states, but chet depends on HealthPla.Mau.
        Mau = mauMax;

        t1 = 0; t2 = 0; t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;


    }

    /// <summary>
    /// Animm runs before ground is recomputed, so the Animator's ground value lags by one frame.
    /// </summary>
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        // chết
        if (HealthPla.Mau <= 0)
        {
            // Once set, chet stays true in this class.
            chet = true;
        }

        // chạm đất
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

        // di chuyển
        if (activee && !hurt && !die && !dinh)
        {

            // While a skill holds activee false, steering is skipped, which keeps the fighter in
            // place during Skill1 and Skill2.
            if (R) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }

            if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }

        }

        // nhay 
        if (ground)
        {
            // Landing re-arms the air jump.
            doubleJump = false;
        }

        // đánh
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0; att = false;
            }
        }


        //---------------------------- skills ------------------------ //

        if (sk1)
        {


            demSkil1 += Time.deltaTime;
            // After 1 s, Skill1 ends and gives movement back.
            if (demSkil1 > 1)
            {
                demSkil1 = 0; sk1 = false; activee = true;
            }
        }
        else { demSkil1 = 0; }


        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            // Skill 3 keeps sk3 for 3 s, a little longer than the ~2.7 s spawn sequence.
            if (demSkil3 > 3)
            {
                // activee = !sk1 keeps movement locked if Skill1 was started during skill 3 and is
                // still running.
                demSkil3 = 0; activee = !sk1; sk3 = false;
            }
        }
        else { demSkil3 = 0; }

        //hurt
        if (hurt1)
        {
            // hurt1 drains 1 Mau per second and calls HealthPla.TruMau every frame until ht1
            // passes hu1.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // die survives only if hurt2 is still running, and hurt follows the other state,
                // so the fighter stays hurt until both timers end.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;

            }
        }


        //hurt 2
        if (hurt2)
        {
            // hurt2 drains 2 per second; both together drain 3 per second.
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


    void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        // skil3 replaces the skil2 parameter that Jiraiyya uses.
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }


    // di chuyển qua phải
    public void MoveR()
    {
        // The sign of localScale.x holds facing, positive meaning right; Attackk reads it.
        transform.localScale = new Vector3(3f, 3f, 1);

        R = true;
    }

    //qua trái
    public void MoveL()
    {
        transform.localScale = new Vector3(-3f, 3f, 1);

        L = true;
    }

    // đứng im
    public void Move0()
    {
        R = false; L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    //nhảy
    public void Jumpp()
    {
        // ground is the last Update's value, so one call makes at most one jump; the air jump
        // works once until landing.
        if (ground && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump && activee)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    //đánh
    public void Attackk()
    {
        att = true;

        // Lunges at a quarter of speed toward the facing; Skill2Effect also calls this.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }

    //kỹ năng 1
    //đọt 7 đứng yên 1s
    public void Skill1()
    {
        // Skill1 needs only ground, so it can start while hurt or during another skill.
        if (ground)
        {
            t1 = 0;
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            activee = false;
            sk1 = true;
        }
    }

    //kỹ năng 2
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            // Movement and jumping are locked until Skill2Effect finishes.
            activee = false;
            // The coroutine runs at once up to its first wait, so the lunge and the first skil2
            // happen within this call.
            StartCoroutine(Skill2Effect());


        }
    }
    /// <summary>
    /// The second skil2 appears 0.5 s later at the fighter's position then, and activee returns
    /// after it.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        if (!hurt)
        {
            Attackk();
            Instantiate(skil2, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            Instantiate(skil2, transform.position, Quaternion.identity);
        }
        activee = true;

    }


    //kỹ năng 3
    //lăn quanh cơ thể
    public void Skill3()
    {
        if (ground && !hurt)
        {
            // Unlike Skill1 and Skill2, this does not clear activee.
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());

        }
    }
    /// <summary>
    /// hurt is checked only at the start, so a hit does not stop the spawns once they begin. The
    /// nine 0.3 s waits total 2.7 s, and each skil3 appears at the current position, so the spawns
    /// follow the fighter.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        if (!hurt)
        {
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(song, new Vector3(0, -4.6f, 0.6f), Quaternion.identity);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil3, transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// danh1 and cau1 knock down on a roll of 1 out of 1 to 8; box1 and bay1 always knock down.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        //bị đánh
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                // Knockback points away from the hitter: full speed and jumpHigh on a knockdown,
                // and half speed with zero vertical velocity otherwise.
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

        // bị cầu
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

        //bị đấm
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        //bị bay
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                // Fixed horizontal launch of 10, independent of speed.
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
    }

    /// <summary>
    /// Re-raises hurt2 and die every physics step inside box1, so the state restarts after hu2 for
    /// as long as the overlap lasts.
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
    /// Rolls again on each physics step of cau1 contact; over 10 steps the knockdown chance is 1 -
    /// (7/8)^10, about 74%.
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
        //check có bị dính vào tường, trần nhà k
        if (col.gameObject.tag == "wall" && !ground)
        {
            // Touching a wall while airborne sets dinh, which stops steering; landing or leaving
            // the wall clears it.
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }

    }
    private void OnCollisionExit2D(Collision2D col)
    {
        //check có bị dính vào tường, trần nhà k
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }




}
