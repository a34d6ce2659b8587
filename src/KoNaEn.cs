/*
 * Drives a 2D enemy that turns to face the object tagged "pla", acts on random rolls, attacks when
 * a line check hits, fires three timed skills and reacts to hits. Update is the hub: it advances
 * the start delay and the skill cooldowns, pushes state to the Animator, rolls an action through
 * Movve, casts the sight lines, ends the skill states and drains health while a hurt state runs.
 * Skill1, Skill2 and Skill3 set cooldowns and state flags, then start coroutines that spawn
 * prefabs after short delays. The trigger and collision callbacks set hurt, hurt1, hurt2 and die
 * according to the tag of what touched the enemy, and Update's hurt blocks clear them when their
 * timers expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KoNaEn : MonoBehaviour {
    /// <summary>
    /// Both are fetched in Start from this same GameObject; every movement and animation call goes
    /// through them.
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Found by tag "pla" in Start. Update compares x positions with it to choose facing, and Movve
    /// uses it for the skill 3 range.
    /// </summary>
    public GameObject plaa;

    bool R,L;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Set each frame by a circle check of radius 0.1 at cek against the layers in las; while it is
    /// true, doubleJump is cleared.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform cek;
    public LayerMask las;

    /// <summary>
    /// True only on frames when sightAtt holds and the enemy is neither hurt nor dead. While it is
    /// set, Movve takes no random action.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    //skill
    public GameObject skil1;
    /// <summary>
    /// Two spawn points; each wave of Skill1Effect drops one skil1 instance at each of them.
    /// </summary>
    public Transform cek1,cek11;

    public Transform cek2;

    public Transform cek3;
    public GameObject skil2,skil3;

    /// <summary>
    /// sk1 and sk3 mark the airborne skill states, and Movve is not called while either is set.
    /// demSkil1 and demSkil3 time these states in Update.
    /// </summary>
    public bool sk1, sk3;
    public float demSkil1,demSkil3;

    //nhinnn
    public Transform stat;
    public Transform endd;
    public Transform attt;
    /// <summary>
    /// sight follows the line from stat to endd and sightAtt the line from stat to attt; both test
    /// only the layers in mas.
    /// </summary>
    public bool sight;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Start delay: it counts up from 0 and stops once it reaches 3. Update calls Movve only after
    /// it passes 3, so the enemy stands still for about three seconds.
    /// </summary>
    public float demm;

    /// <summary>
    /// Cooldown clocks for the three skills. They grow every frame and are reset only when a skill
    /// actually fires, and a skill is allowed once tN reaches maxN.
    /// </summary>
    public float t1,t2,t3;

    public float max1,max2,max3;

    public bool hurt;
    /// <summary>
    /// hurt1 and hurt2 are two damage-over-time states that can run at the same time; hurt stays
    /// true while either is active.
    /// </summary>
    public bool hurt1, hurt2;

    /// <summary>
    /// hu1 and hu2 set how long each state lasts; ht1 and ht2 hold the time spent in each.
    /// </summary>
    public float hu1,hu2;
    float ht1, ht2;
    /// <summary>
    /// Both flags are only passed to the Animator in this class. die is cleared when the hurt
    /// states end, and chet is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Mau starts at mauMax and falls by 1 per second under hurt1 and by 2 per second under hurt2.
    /// </summary>
    public float Mau,mauMax;

    void Start () {
        Mau = mauMax;
        demm = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        plaa = GameObject.FindGameObjectWithTag ("pla");
        mybody = GetComponent<Rigidbody2D> ();
        myanim = GetComponent<Animator> ();
    }

    void Update () {
        if(demm<3){
            demm += Time.deltaTime;
        }
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;

        Animm ();

        // Death is read from the static HealthEne.Mau, not from this object's Mau.
        if(HealthEne.Mau <= 0) {
            chet = true;
        }

        // A random action needs no hurt state, no active skill 1 or 3, the start delay passed and
        // the enemy not dead.
        if (!hurt && !sk1 && !sk3 && demm > 3 && chet == false) {
            Movve ();
        }

        // Movve above ran with the previous frame's ground value.
        ground = Physics2D.OverlapCircle (cek.transform.position, 0.1f, las);

        //luroom huong

        if(transform.position.x > plaa.transform.position.x) {
            // A new coroutine starts every frame, and each one sets the scale half a second later,
            // so facing trails the player by 0.5 s. The sign of localScale.x is the facing that
            // movement and attacks read.
            StartCoroutine(TurnLeft());
        } else {
            StartCoroutine(TurnRight());
        }

        if (ground) {
            doubleJump = false;
        }

        // While hurt, the sight flags keep their last values; no attack runs while hurt or dead.
        if (!hurt) {
            Debug.DrawLine (stat.transform.position, endd.transform.position, Color.green);
            sight = Physics2D.Linecast (stat.transform.position, endd.transform.position, mas);

            Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
        }

        // The else branch keeps att false, so the Animator leaves the attack state as soon as the
        // attack line stops hitting.
        if (sightAtt && !hurt && !chet) {
            Attackk ();
        } else {
            att = false;
        }

        //== nhin

        //skill
        if (sk1) {
            // During skill 1 the height is clamped each frame to no more than y = 0.
            if(transform.position.y > 0) {
                transform.position = new Vector3(transform.position.x , 0 , transform.position.z);
            }

            // The skill 1 state lasts just over 3 s, but Skill1Effect restores gravity earlier, at about
            // 2.5 s.
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 3) {
                demSkil1 = 0;
                sk1 = false;
            }
        } else {
            demSkil1 = 0;
        }

        if (sk3) {
            if (transform.position.y > 0) {
                transform.position = new Vector3(transform.position.x , 0 , transform.position.z);
            }

            // Skill 3 ends after just over 2 s, and only this branch restores the gravity that
            // Skill3Effect set to zero.
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2) {
                mybody.gravityScale = 3;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }

        //skill
        //nhan dom

        if (hurt1) {
            // Each hurt state drains Mau for its whole duration. For example, with hu1 = 0.5 about
            // 0.5 of Mau is lost, and TruMau is called on each of those frames.
            Mau -= Time.deltaTime;
            HealthEne.TruMau ();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1) {
                // On expiry, hurt and die stay true only if the other state is still running; the
                // hurt2 block below mirrors this rule.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2) {
            // Twice the hurt1 rate, with HealthEne.TruNhiuMau called in place of TruMau.
            Mau -= 2 * Time.deltaTime;
            HealthEne.TruNhiuMau ();
            ht2 = ht2 + Time.deltaTime;
            if (ht2 > hu2) {
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }
    IEnumerator TurnLeft() {
        yield return new WaitForSeconds (.5f);
        // Only the sign of x changes; the magnitude 2.6 is kept on both axes.
        transform.localScale = new Vector3 (-2.6f, 2.6f, 1);
    }
    IEnumerator TurnRight() {
        yield return new WaitForSeconds (.5f);
        transform.localScale = new Vector3 (2.6f, 2.6f, 1);
    }

    /// <summary>
    /// Copies the state flags to Animator parameters every frame. speed is the absolute horizontal
    /// velocity, so walking in either direction gives the same value.
    /// </summary>
    void Animm () {
        myanim.SetBool ("ground", ground);
        myanim.SetBool ("att", att);
        myanim.SetBool ("hurt", hurt);
        myanim.SetBool ("skil1", sk1);
        myanim.SetBool ("skil3", sk3);
        myanim.SetBool ("die", die);
        myanim.SetBool ("chet", chet);
        myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
    }

    void Movve () {
        // Integer Random.Range excludes its upper bound, so roll is 1..149. Each band's chance per
        // frame is its width over 149: 1–10 walk, 11–14 stop, 21–24 skill 1, 31–37 skill 2, 41–44
        // skill 3, 80 jump. Any other value keeps the current motion.
        int roll = Random.Range (1, 150);
        // The bands are checked one after another but do not overlap, so each call runs at most
        // one action.
        if (!hurt && !att) {

            if (roll >= 1 && roll <= 10) {
                // Walks in the facing direction given by the sign of localScale.x.
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2 (speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
                }
            }

            if (roll > 10 && roll < 15) {

                // The stop applies only on the ground, so an airborne enemy keeps its drift.
                if (ground) {
                    mybody.velocity = new Vector2 (0, mybody.velocity.y);
                }
            }

            if (roll == 80) {
                Jumpp ();
            }
            if (roll > 20 && roll < 25 ) {
                // The cooldown is checked here, but Skill1 also needs ground and no hurt state. If
                // those fail, the enemy still stops and t1 is not reset.
                if (t1 >= max1) {
                    mybody.velocity = new Vector2 (0, mybody.velocity.y);
                    Skill1 ();
                }
            }
            if (roll > 30 && roll < 38) {
                if(t2 >= max2) {
                    Skill2 ();
                }
            }
            if(roll > 40 && roll < 45) {
                // Skill 3 fires only when the player is within 8 units horizontally.
                if(Mathf.Abs(transform.position.x - plaa.transform.position.x) < 8) {
                    if (t3 >= max3) {
                        mybody.velocity = new Vector2 (0, mybody.velocity.y);
                        Skill3 ();
                    }
                }
            }

        }

    }

    /// <summary>
    /// On the ground both branches set the same upward speed and the double jump is used up. In the
    /// air only an unused double jump can fire, and Update clears doubleJump once ground is seen
    /// again.
    /// </summary>
    public void Jumpp () {
        if (ground) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Lunges forward at a quarter of speed in the facing direction and keeps the vertical speed.
    /// </summary>
    public void Attackk () {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
        }
    }
        //skil1:
    public void Skill1 () {
        // Jumps, turns gravity off so the enemy hangs in the air, and sets sk1. Skill1Effect sets
        // gravity back to 3 when its waves end.
        if (ground && !hurt) {
            t1 = 0;
            Jumpp ();
            
            mybody.gravityScale = 0;
            sk1 = true;
            StartCoroutine(Skill1Effect());
        }
    }

        /// <summary>
        /// After 0.5 s, spawns 21 waves 0.1 s apart, each with one skil1 at cek1 and one at cek11:
        /// 42 instances over 2.5 s in all.
        /// </summary>
        IEnumerator Skill1Effect() {
        yield return new WaitForSeconds (.5f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        yield return new WaitForSeconds (.1f);
            Instantiate (skil1, cek1.position, Quaternion.identity);
            Instantiate (skil1, cek11.position, Quaternion.identity);
        mybody.gravityScale = 3;
    }
        //skil2:
    public void Skill2 () {
        // Unlike skills 1 and 3, this sets no state flag, so Movve keeps being called during it.
        if (ground && !hurt) {
            t2 = 0;
            myanim.SetTrigger ("skil2");
            StartCoroutine (Skill2Effect ());

        }
    }
    /// <summary>
    /// Spawns one skil2 at cek2 0.3 s after the animation trigger.
    /// </summary>
    IEnumerator Skill2Effect () {
        yield return new WaitForSeconds (.3f);
        Instantiate (skil2, cek2.position, Quaternion.identity);
    }

    //skill3
    public void Skill3 () {
        // Unlike skill 1, this needs no ground check.
        if (!hurt) {
            t3 = 0;
            // Launches at 1.5 times the jump speed. Skill3Effect zeroes gravity in this same frame, since
            // a coroutine runs up to its first yield when started.
            mybody.velocity = new Vector2 (0, jumpHigh*1.5f);
            sk3 = true;
            StartCoroutine (Skill3Effect ());
        }
    }
    IEnumerator Skill3Effect () {
        mybody.gravityScale = 0;


        yield return new WaitForSeconds (.1f);
        // 0.1 s into the rise, spawns one skil3 at cek3.
        Instantiate (skil3, cek3.position, Quaternion.identity);
    }

    void OnTriggerEnter2D (Collider2D col) {
        // A danh hit plays the AudioSource and starts hurt1. roll is 1..8, so one hit in eight
        // sets die and throws the enemy up and away from the collider at full speed. The other
        // hits push it away at half speed with vertical speed set to zero.
        if (col.tag == "danh") {
            GetComponent<AudioSource> ().Play ();
            hurt = true;

            hurt1 = true;
            int roll = Random.Range (1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed/2,0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
            
        }

        // A cau hit follows the same steps with hurt2 and no sound.
        if(col.tag == "cau") {

            hurt = true;
            
            hurt2 = true;

            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }

        // A box hit always sets die together with hurt2 and applies no push.
        if (col.tag == "box") {
            hurt = true;

            hurt2 = true;
            die = true;
        }


        // A bay hit always sets die together with hurt1 and throws the enemy away at a fixed
        // horizontal 10 instead of speed.
        if (col.tag == "bay") {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(10, jumpHigh);
            } else {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }

        }

    }

    /// <summary>
    /// Reapplies the box state on every physics step of overlap. hurt2 restarts right after ht2
    /// passes hu2, so the drain continues for as long as the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {

        if (col.tag == "box") {
            hurt = true;

            hurt2 = true;
            die = true;
        }

    }

    /// <summary>
    /// The solid-collision form of the cau trigger case, with the same one-in-eight roll and the
    /// same pushes.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "cau") {

            hurt = true;

            hurt2 = true;

            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }

    /// <summary>
    /// Runs on every physics step of contact, so while the enemy keeps touching cau the
    /// one-in-eight roll repeats and the push overwrites velocity each step.
    /// </summary>
    void OnCollisionStay2D(Collision2D col) {
        if (col.gameObject.tag == "cau") {

            hurt = true;
            
            hurt2 = true;

            int roll = Random.Range(1, 9);
            if (roll == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
}
