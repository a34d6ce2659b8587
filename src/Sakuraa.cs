/*
 * Runs a 2D fighter in the same way as Danzoz, with the same movement, hurt-drain and knockback
 * rules, but with different skills. Skill1 starts a one-off dash, Skill2 locks input until a
 * projectile spawns, and Skill3 spawns skil3 at once. No skill here grants immunity to hits.
 * Knockback scales with speed instead of using fixed values, except for bay1. Animm runs before
 * ground is re-sampled in every Update, so the animator sees the previous frame's ground value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Sakuraa : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    bool R;
    bool L;
    /// <summary>
    /// Cleared only by Skill2 and set again by Skill2Effect or when sk1 ends; it gates steering and
    /// Jumpp.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform cek1;
    public GameObject skil2;
    /// <summary>
    /// Spawned at cek1, while skil2 spawns at cek.
    /// </summary>
    public GameObject skil3;
    public bool sk1;
    public float demSkil1;
    public float demSkil2;
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt is the shared stun flag; hurt1 and hurt2 are independent drains, timed by ht1 and ht2
    /// against hu1 and hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
    public bool dinh;
    void Start() {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        activee = true;
    }
    void Update() {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Animm();
        // chet latches and is never cleared in this class.
        if (HealthPla.Mau <= 0) {
            chet = true;
        }
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Velocity x is only written while R or L is held, so knockback and dashes keep their x
        // otherwise.
        if (activee && !hurt && !die && !dinh) {
            if (R) {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            if (L) {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
        if (ground) {
            doubleJump = false;
        }
        // With MaxAttTimer 0.5 at about 60 fps, att clears around the 31st frame.
        if (att) {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer) {
                attTimer = 0;
                att = false;
            }
        }

        // sk1 lasts just over 1 second, and its end sets activee true no matter what Skill2Effect
        // is doing.
        if (sk1) {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1) {
                demSkil1 = 0;
                sk1 = false;
                activee = true;
            }
        }
        else {
            demSkil1 = 0;
        }

        // hurt1 drains 1 Mau per second for hu1 seconds. The shared hurt and die flags clear when
        // both drains have ended.
        if (hurt1) {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1) {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // hurt2 drains 2 Mau per second for hu2 seconds; with hu2 = 1.5, Mau falls by about 3. A
        // repeat hit while hurt2 is set does not reset ht2.
        if (hurt2) {
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2) {
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }

    }
    void Animm() {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    public void MoveR() {
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
        R = true;
    }
    public void MoveL() {
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        L = true;
    }
    public void Move0() {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }
    /// <summary>
    /// Unlike Danzoz, both jumps are also refused while die is set; a press right after a ground
    /// jump repeats it until Update re-samples ground.
    /// </summary>
    public void Jumpp() {
        if (ground && activee && !die) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump && activee && !die) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at speed/4 in the facing direction; it is not gated by activee, hurt or die.
    /// </summary>
    public void Attackk() {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }


    }
    /// <summary>
    /// The skil1 Animator bool follows sk1 through Animm; the dash itself comes from Skill1Effect.
    /// </summary>
    public void Skill1() {
        if (ground && !hurt) {
            t1 = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }

    }
    /// <summary>
    /// Facing is read after the 0.3 s wait, so turning during the wait flips the dash; held
    /// steering in Update may overwrite this x on the next frame.
    /// </summary>
    IEnumerator Skill1Effect() {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        else {
            mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
    }
    public void Skill2() {
        if (ground && !hurt) {
            t2 = 0;
            myanim.SetTrigger("skil2");

            // Input stays locked until Skill2Effect spawns the projectile about 0.2 s later.
            activee = false;
            StartCoroutine(Skill2Effect());

        }
    }

    /// <summary>
    /// hurt is checked only before the wait: if hurt at the call, nothing spawns and input unlocks
    /// at once, but a hit during the 0.2 s still lets skil2 spawn.
    /// </summary>
    IEnumerator Skill2Effect() {
        if (!hurt) {
            yield return new WaitForSeconds(0.2f);
            Instantiate(skil2, cek.transform.position, Quaternion.identity);

        }
        activee = true;
    }
    /// <summary>
    /// Not gated by hurt or activee, and it spawns with no delay.
    /// </summary>
    public void Skill3() {
        if (ground) {
            t3 = 0;
            Instantiate(skil3, cek1.transform.position, Quaternion.identity);
        }
    }
    private void OnTriggerEnter2D(Collider2D col) {
        // There is no skill guard here, so a hit always lands and starts the hurt1 drain and the
        // sound.
        if (col.tag == "danh1") {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // roll is 1..8, so a launch happens 1 time in 8. Launch is (±speed, jumpHigh), and a
            // plain push is ±speed/2: with speed 8 that is 4. Direction is away from the hitter.
            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // Same roll and speed-based knockback as danh1, but it starts hurt2 and plays no sound.
        if (col.tag == "cau1") {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        // No knockback; OnTriggerStay2D re-sets these flags every physics step while overlapping.
        if (col.tag == "box1") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always launches, with a fixed x of 10 instead of speed.
        if (col.tag == "bay1") {

            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

    }
    private void OnTriggerStay2D(Collider2D col) {
        if (col.tag == "box1") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid cau1 collision gets the same result as the trigger version.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col) {

        if (col.gameObject.tag == "cau1") {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
    /// <summary>
    /// Only wall contacts set or clear dinh: set in the air, cleared on the ground.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col) {
        if (col.gameObject.tag == "wall" && !ground) {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall") {
            dinh = false;
        }

    }
    private void OnCollisionExit2D(Collision2D col) {
        // Leaving the wall always unblocks steering, even in the air.
        if (col.gameObject.tag == "wall") {
            dinh = false;
        }

    }
}
