using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirror of the enemy fighter: it targets the object tagged "ene", reads HealthPla, and is hurt by
/// the tags with a "1" suffix, so the two fighters' attacks do not hit their own side.
/// </summary>
public class SakuuraPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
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
    public float attTimer;
    public float MaxAttTimer;
    public Transform cek1;
    public GameObject skil2;
    public GameObject skil3;
    public bool sk1;
    public float demSkil1;
    public float demSkil2;
    public float demm;
    public Transform stat;
    public Transform endd;
    public Transform attt;
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
    private void Start()
    {
        Mau = this.mauMax;
        this.demm = 0f;
        this.t1 = 0f;
        this.t2 = 0f;
        this.t3 = 0f;
        this.plaa = GameObject.FindGameObjectWithTag("ene");
        this.mybody = base.GetComponent<Rigidbody2D>();
        this.myanim = base.GetComponent<Animator>();
    }

    /// <summary>
    /// Same per-frame order as the enemy: spawn delay, cooldowns, animator sync, defeat check,
    /// movement, ground check, facing, sight, skill timer, then damage over time.
    /// </summary>
    private void Update()
    {
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }

        this.t1 += Time.deltaTime;
        this.t2 += Time.deltaTime;
        this.t3 += Time.deltaTime;
        this.Animm();
        // Defeat comes from the shared HealthPla.Mau, not the local Mau; chet is never reset here.
        if (HealthPla.Mau <= 0f)
        {
            this.chet = true;
        }

        if ((!this.sk1 && !this.hurt) && demm >3f && !this.chet)
        {
            this.Movve();
        }

        this.ground = Physics2D.OverlapCircle(this.cek.transform.position, 0.1f, this.las);
        // A facing coroutine is queued every frame, and each one applies its flip after half a
        // second.
        if (base.transform.position.x > this.plaa.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }
        if (this.ground)
        {
            this.doubleJump = false;
        }

        if (!this.hurt)
        {
            Debug.DrawLine(this.stat.transform.position, this.endd.transform.position, Color.green);
            this.sight = Physics2D.Linecast(this.stat.transform.position, this.endd.transform.position, this.mas);
            Debug.DrawLine(this.stat.transform.position, this.attt.transform.position, Color.red);
            // Only sightAtt, the trace from stat to attt, triggers Attackk; sight is computed but
            // does not drive movement here.
            this.sightAtt = Physics2D.Linecast(this.stat.transform.position, this.attt.transform.position, this.mas);
        }

        if (this.sightAtt && !this.hurt && !this.chet)
        {
            this.Attackk();
        }
        else
        {
            this.att = false;
        }

        if (this.sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                this.sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // hurt1 drains 1 health per second and hurt2 drains 2 per second, each lasting until its
        // own timer passes hu1 or hu2.
        if (this.hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            this.ht1 += Time.deltaTime;
            if (this.ht1 > this.hu1)
            {
                this.die = this.die && this.hurt2;
                this.ht1 = 0f;
                this.hurt = this.hurt2;
                this.hurt1 = false;
            }
        }

        if (this.hurt2)
        {
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            this.ht2 += Time.deltaTime;
            if (this.ht2 > this.hu2)
            {
                this.die = this.die && this.hurt1;
                this.ht2 = 0f;
                this.hurt = this.hurt1;
                this.hurt2 = false;
            }
        }
    }

    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        base.transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        base.transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }
    
    private void Animm()
    {
        this.myanim.SetBool("ground", this.ground);
        this.myanim.SetBool("att", this.att);
        this.myanim.SetBool("skil1", this.sk1);
        this.myanim.SetBool("hurt", this.hurt);
        this.myanim.SetBool("die", this.die);
        this.myanim.SetBool("chet", this.chet);
        this.myanim.SetFloat("speed", Mathf.Abs(this.mybody.velocity.x));
    }

    private void Movve()
    {
        // Range(1, 150) returns 1 to 149; specific values map to the jump and the three skills,
        // about 1/149 chance each per frame.
        int roll = UnityEngine.Random.Range(1, 150);
        if (!this.hurt && !this.att)
        {
            if (roll >= 1 && roll <= 10)
            {
                if (base.transform.localScale.x > 0f)
                {
                    this.mybody.velocity = new Vector2(this.speed, this.mybody.velocity.y);
                }
                else
                {
                    this.mybody.velocity = new Vector2(-this.speed, this.mybody.velocity.y);
                }
            }

            if (roll > 10 && roll < 15 && this.ground)
            {
                this.mybody.velocity = new Vector2(0, this.mybody.velocity.y);
            }

            if (roll == 80)
            {
                this.Jumpp();
            }

            if (roll == 20 && this.t1 >= this.max1)
            {
                this.mybody.velocity = new Vector2(0, this.mybody.velocity.y);
                this.Skill1();
            }

            if (roll == 30 && this.t2 >= this.max2)
            {
                this.Skill2();
            }

            if (roll == 40 && this.t3 >= this.max3)
            {
                this.mybody.velocity = new Vector2(0, this.mybody.velocity.y);
                this.Skill3();
            }
        }
    }

    /// <summary>
    /// A ground jump also sets doubleJump, so at most one more jump is allowed before landing.
    /// </summary>
    public void Jumpp()
    {
        if (this.ground)
        {
            this.mybody.velocity = new Vector2(this.mybody.velocity.x, this.jumpHigh);
        }

        if (!this.doubleJump)
        {
            this.mybody.velocity = new Vector2(this.mybody.velocity.x, this.jumpHigh);
            this.doubleJump = true;
        }
    }

    public void Attackk()
    {
        this.att = true;
        if (base.transform.localScale.x > 0f)
        {
            this.mybody.velocity = new Vector2(this.speed / 4f, this.mybody.velocity.y);
        }
        else
        {
            this.mybody.velocity = new Vector2(-this.speed / 4f, this.mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        if (ground && !this.hurt)
        {
            t1 = 0;
            this.sk1 = true;
            StartCoroutine(Skill1Effect());
        }
    }

    IEnumerator Skill1Effect()
    {
        yield return new WaitForSeconds(0.3f);
        if (base.transform.localScale.x > 0f)
        {
            this.mybody.velocity = new Vector2(this.speed, this.mybody.velocity.y);
        }
        else
        {
            this.mybody.velocity = new Vector2(-this.speed, this.mybody.velocity.y);
        }
    }

    public void Skill2()
    {
        if (ground && !this.hurt)
        {
            t2 = 0;
            this.myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }
    }

    /// <summary>
    /// The hurt check happens before the 0.2 s delay, not after it.
    /// </summary>
    IEnumerator Skill2Effect()
    {
        if(!this.hurt)
        {
        yield return new WaitForSeconds(0.2f);
        Instantiate(this.skil2, this.cek.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Skill 3 ignores hurt; it needs only ground and the cooldown checked in Movve.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            t3 = 0;
            Instantiate(this.skil3, this.cek1.transform.position, Quaternion.identity);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            base.GetComponent<AudioSource>().Play();
            this.hurt = true;
            this.hurt1 = true;
            // One hit in eight (values 1 to 8) launches the character with speed and jumpHigh,
            // facing away from the hitter; otherwise it gets a flat half-speed push.
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                this.die = true;
                if (base.transform.position.x > col.transform.position.x)
                {
                    this.mybody.velocity = new Vector2(this.speed, this.jumpHigh);
                }
                else
                {
                    this.mybody.velocity = new Vector2(-this.speed, this.jumpHigh);
                }
            }
            else if (base.transform.position.x > col.transform.position.x)
            {
                this.mybody.velocity = new Vector2(this.speed / 2f, 0f);
            }
            else
            {
                this.mybody.velocity = new Vector2(-this.speed / 2f, 0f);
            }
        }

        if (col.tag == "cau1")
        {
            this.hurt = true;
            this.hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                this.die = true;
                if (base.transform.position.x > col.transform.position.x)
                {
                    this.mybody.velocity = new Vector2(this.speed, this.jumpHigh);
                }
                else
                {
                    this.mybody.velocity = new Vector2(-this.speed, this.jumpHigh);
                }
            }
            else if (base.transform.position.x > col.transform.position.x)
            {
                this.mybody.velocity = new Vector2(this.speed / 2f, 0f);
            }
            else
            {
                this.mybody.velocity = new Vector2(-this.speed / 2f, 0f);
            }
        }

        // "box1" gives the heavy drain and knockdown with no push, repeated by OnTriggerStay2D
        // while inside.
        if (col.tag == "box1")
        {
            this.hurt = true;
            this.hurt2 = true;
            this.die = true;
        }

        if (col.tag == "bay1")
        {
            this.hurt = true;
            this.hurt1 = true;
            this.die = true;
            // The "bay1" launch uses a fixed x speed of 10 instead of speed.
            if (base.transform.position.x > col.transform.position.x)
            {
                this.mybody.velocity = new Vector2(10, this.jumpHigh);
            }
            else
            {
                this.mybody.velocity = new Vector2(-10, this.jumpHigh);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            this.hurt = true;
            this.hurt2 = true;
            this.die = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
        {
            this.hurt = true;
            this.hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                this.die = true;
                if (base.transform.position.x > col.transform.position.x)
                {
                    this.mybody.velocity = new Vector2(this.speed, this.jumpHigh);
                }
                else
                {
                    this.mybody.velocity = new Vector2(-this.speed, this.jumpHigh);
                }
            }
            else if (base.transform.position.x > col.transform.position.x)
            {
                this.mybody.velocity = new Vector2(this.speed / 2f, 0f);
            }
            else
            {
                this.mybody.velocity = new Vector2(-this.speed / 2f, 0f);
            }
        }
    }

    /// <summary>
    /// Fires every physics step during contact with "cau1", re-arming hurt2 and re-rolling the
    /// one-in-eight launch each time.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "cau1")
        {
            this.hurt = true;
            this.hurt2 = true;
            int roll = UnityEngine.Random.Range(1, 9);
            if (roll == 1)
            {
                this.die = true;
                if (base.transform.position.x > col.transform.position.x)
                {
                    this.mybody.velocity = new Vector2(this.speed, this.jumpHigh);
                }
                else
                {
                    this.mybody.velocity = new Vector2(-this.speed, this.jumpHigh);
                }
            }
            else if (base.transform.position.x > col.transform.position.x)
            {
                this.mybody.velocity = new Vector2(this.speed / 2f, 0f);
            }
            else
            {
                this.mybody.velocity = new Vector2(-this.speed / 2f, 0f);
            }
        }
    }

    
}
