/*
 * Runs a 2D fighter from button calls: the public move, jump, attack and skill methods set flags
 * or velocity, and Update turns those flags into motion each frame, times the attack and skill
 * states and drains Mau while hurt timers run. Physics callbacks set hurt, hurt1, hurt2 and die
 * from tagged triggers and collisions, and may knock the body away from the hitter. Animm copies
 * the flags into Animator parameters at the start of every Update, before ground is re-sampled, so
 * the animator sees the previous frame's ground value. t1, t2 and t3 grow every frame and drop to
 * 0 when the matching skill fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Danzoz : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject Khoi;
    /// <summary>
    /// Held-direction flags set by MoveR and MoveL and cleared together only by Move0; if both are
    /// set, the L branch in Update writes last and wins.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Cleared by Skill3 and restored when sk3 or sk1 ends; it gates steering and Jumpp but not
    /// Attackk or the skills.
    /// </summary>
    public bool activee;
    public float speed;
    public float jumpHigh;
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer counts up only while att is set; att clears once it exceeds MaxAttTimer.
    /// </summary>
    public float attTimer, MaxAttTimer;
    public Transform cek1;
    public GameObject skil2;
    public bool sk1, sk3;
    public float demSkil1, demSkil3;
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt is the shared stun flag; hurt1 and hurt2 are two independent drains, timed by ht1 and
    /// ht2 against hu1 and hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// Set while touching a wall in the air; it blocks steering so held input cannot push into the
    /// wall.
    /// </summary>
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
        if (HealthPla.Mau <= 0) {
            chet = true;
        }
        // Radius 0.1 circle at cek against the las layers; every jump, skill and doubleJump rule
        // reads this value.
        ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
        // Velocity x is only written while R or L is held, so otherwise knockback and attack
        // lunges keep their x until physics changes it.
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
        if (att) {
            attTimer += Time.deltaTime;
            // With MaxAttTimer 0.5 at about 60 fps (0.0167 s per frame), att clears around the
            // 31st frame after the call.
            if (attTimer > MaxAttTimer) {
                attTimer = 0;
                att = false;
            }
        }

        // Skill1 lasts just over 1 second, then hands control back unless Skill3 still holds it.
        if (sk1) {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1) {
                demSkil1 = 0;
                sk1 = false;
                activee = !sk3;
            }
        }
        else {
            // Because the counter is zeroed while the flag is off, a later Skill1 runs its full
            // second; calling Skill1 while sk1 is still set does not restart it.
            demSkil1 = 0;
        }
        // Skill3 lasts just over 4 seconds; during it, every tagged hit except bay1 is ignored.
        if (sk3) {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4) {
                demSkil3 = 0;
                activee = true;
                sk3 = false;
            }
        }
        else {
            demSkil3 = 0;
        }
        // hurt1 drains 1 Mau per second for hu1 seconds, calling HealthPla.TruMau every frame. With
        // hu1 = 0.5, Mau drops by 0.5. While hurt2 still runs, hurt and die stay set until both
        // timers have ended.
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
        // hurt2 drains 2 Mau per second for hu2 seconds, calling HealthPla.TruNhiuMau every frame;
        // with hu2 = 1, Mau drops by about 2. A repeat hit while hurt2 is set does not reset ht2.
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
    /// <summary>
    /// Each parameter name must exist in the Animator controller; speed is the absolute horizontal
    /// velocity, so facing does not affect it.
    /// </summary>
    void Animm() {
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
    /// Facing is the sign of localScale.x, which Attackk reads; MoveR does not clear L.
    /// </summary>
    public void MoveR() {
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
        R = true;
    }
    public void MoveL() {
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        L = true;
    }
    /// <summary>
    /// Stops horizontal motion at once, including any knockback still in progress.
    /// </summary>
    public void Move0() {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }
    /// <summary>
    /// A ground press does not set doubleJump, and ground is only re-sampled in Update, so a second
    /// press before then just repeats the ground jump; once airborne, exactly one extra jump is
    /// allowed until ground is true again.
    /// </summary>
    public void Jumpp() {
        if (ground && activee) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump && activee) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at a quarter of speed in the facing direction (speed 8 gives 2); it is not gated by
    /// activee, hurt or die.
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
    public void Skill1() {
        if (ground && !hurt) {
            t1 = 0;
            sk1 = true;
            myanim.SetTrigger("skil1");
        }

    }
    /// <summary>
    /// Timeline: Khoi appears at cek after 0.1 s and skil2 after 0.4 s in total; both read cek's
    /// position at spawn time, so they follow the fighter if it moves during the wait.
    /// </summary>
    public void Skill2() {
        if (ground && !hurt) {

            t2 = 0;
            myanim.SetTrigger("skil2");
            StartCoroutine(Skill2Effect());
        }
    }
    IEnumerator Skill2Effect() {
        yield return new WaitForSeconds(0.1f);
        Instantiate(Khoi, new Vector3(cek.transform.position.x, cek.transform.position.y, skil2.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        // The x comes from cek, but the y and z come from the skil2 prefab's own position.
        Instantiate(skil2, new Vector3(cek.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Unlike Skill1 and Skill2, this does not check hurt, and it locks steering and jumping for
    /// just over 4 seconds.
    /// </summary>
    public void Skill3() {
        if (ground) {
            t3 = 0;
            activee = false;
            sk3 = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D col) {
        // Skipped while sk3 is set; it plays the AudioSource on this object and starts the hurt1
        // drain.
        if (col.tag == "danh1" && !sk3) {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the max, so roll is 1..8 and a launch happens 1 time in
            // 8. Otherwise the fighter gets a flat push of 5. Knockback points away from the
            // hitter, and equal x pushes left.
            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(5, 0);
                }
                else {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        // Same roll and knockback as danh1, but it starts hurt2 and plays no sound.
        if (col.tag == "cau1" && !sk3) {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(5, 0);
                }
                else {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }

        // No knockback here; OnTriggerStay2D keeps setting these flags every physics step while
        // overlapping, so the drain only ends after the fighter leaves the box.
        if (col.tag == "box1" && !sk3) {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Not blocked by sk3, and it always launches with a fixed x of 10.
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
        if (col.tag == "box1" && !sk3) {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }
    /// <summary>
    /// A solid cau1 collision gets the same roll and knockback as the trigger version.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col) {

        if (col.gameObject.tag == "cau1" && !sk3) {

            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(5, 0);
                }
                else {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }

        }
    }
    private void OnCollisionStay2D(Collision2D col) {
        // Only wall contacts set or clear dinh: set in the air, cleared on the ground.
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
