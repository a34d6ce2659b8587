/*
 * Drives a player-controlled fighter from outside calls. MoveR, MoveL, Move0, Jumpp, Attackk and
 * the Skill methods set flags and velocities on the Rigidbody2D. Update applies held movement,
 * counts down the attack, skill and hurt timers, and drains Mau while a hurt flag is set. The
 * collision and trigger callbacks read the other object's tag to start hurt periods, random
 * knockdowns and knockback, or to mark wall contact in dinh. Animm copies the flags into Animator
 * parameters every frame, so the animations follow whatever the callbacks and input methods last
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Nagat : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	public GameObject khoi1, khoi2;

	/// <summary>
	/// R and L record the held direction; MoveR and MoveL set them, and only Move0 clears them,
	/// both together.
	/// </summary>
	private bool R, L;
	public bool activee;
	public float speed;
	public float jumpHigh;
	public bool ground, doubleJump;
	public Transform cek;
	public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;

    public GameObject skil1;
    public Transform cek1,cek3;
    public GameObject skil2,skil3;
    public bool sk1, sk3;
    public float demSkil1,demSkil3;
    /// <summary>
    /// t1, t2 and t3 count seconds since Skill1, Skill2 and Skill3 last fired; each skill resets
    /// only its own counter.
    /// </summary>
    public float t1, t2,t3,max1,max2,max3;

    /// <summary>
    /// hurt is the combined flag that blocks input, while hurt1 and hurt2 are the two timed damage
    /// periods, lasting hu1 and hu2 seconds as counted by ht1 and ht2.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    private float ht1,ht2;
    public bool die,chet;


    public float Mau,mauMax;

    public bool dinh;

	// Use this for initialization
	void Start () {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
        myanim = GetComponent<Animator>();
        activee = true;
	}
	
	// Update is called once per frame
	void Update () {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Animm runs before ground is refreshed below, so the animator gets the grounded state
        // from the previous frame.
        Animm();
        // chet is read from HealthPla.Mau through the class rather than from this object's Mau,
        // and nothing in this class clears it once set.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // OverlapCircle returns a collider or null, and any hit within 0.1 units of cek on the las
        // layers counts as grounded.
        ground = Physics2D.OverlapCircle(cek.transform.position,0.1f,las);
		// While hurt, knocked down or pinned to a wall, held input does not overwrite velocity, so
		// knockback set by the callbacks keeps acting. If R and L are both set, L is applied
		// second and wins.
		if(activee && !hurt && !die && !dinh){
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
		}
		if(ground){
			doubleJump = false;
		}
		// attTimer must exceed MaxAttTimer, not merely equal it, before att clears.
		if(att){
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer) {
                attTimer = 0;
                att = false;
            }
		}


        // Each skill animation flag stays up for just over one second of frame time, and its
        // counter is held at zero while the flag is off, so the next use starts from zero.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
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
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // While hurt1 runs, Mau falls by one per second, so a period with hu1 = 0.5 removes about
        // 0.5. HealthPla.TruMau is called on every frame of the period.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;

            // Ending the last hurt period also clears die, so a knockdown lasts only as long as the
            // hurt timers.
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
            // hurt2 drains twice as fast as hurt1; both can run at once, and the shared hurt flag
            // holds until both have ended.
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

    /// <summary>
    /// Parameter names here must match those defined on the Animator controller, and speed is sent
    /// unsigned so both facing directions play the same run animation.
    /// </summary>
    private void Animm()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att",att);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Facing is stored as the sign of localScale.x at magnitude 2.5, and Attackk reads that sign
    /// to pick its lunge direction.
    /// </summary>
    public void MoveR(){
        transform.localScale = new Vector3(2.5f, 2.5f, 1);
        R = true;
	}

	public void MoveL(){
        transform.localScale = new Vector3(-2.5f, 2.5f, 1);
        L = true;
	}

	/// <summary>
	/// The vertical velocity is kept, so stopping mid-jump does not cancel the jump.
	/// </summary>
	public void Move0(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	/// <summary>
	/// A grounded call sets vertical velocity to jumpHigh. An airborne call does the same once and
	/// marks doubleJump, which Update clears on landing. ground is true in the first branch, so the
	/// second branch cannot also run in that call.
	/// </summary>
	public void Jumpp(){
		if(ground && activee){
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if(!ground && !doubleJump && activee){
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// If R or L is still held, the next Update replaces this quarter-speed lunge with full input
	/// velocity.
	/// </summary>
	public void Attackk(){
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4 , mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }

		
	}

    public void Skill1()
    {
        if(ground && !hurt)
        {

            t1 = 0;
            sk1 = true;
            Instantiate(khoi1, cek1.transform.position, Quaternion.identity);
            Instantiate(skil1, cek1.transform.position, Quaternion.identity);



        }
    }
    /// <summary>
    /// Skill2 raises sk3, so it shares the skil3 animator flag and its one-second window with
    /// Skill3.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt)
        {
            t2 = 0;
            sk3 = true;
            Instantiate(khoi2, transform.position, Quaternion.identity);
            Instantiate(skil2, transform.position, Quaternion.identity);

        }
    }

    public void Skill3()
    {
        if(!hurt && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(Skill3Effect());
           
        }
    }

    /// <summary>
    /// cek3's position is read again after the 0.1 second wait, so skil3 appears where cek3 is at
    /// that moment, which may not be where khoi2 appeared.
    /// </summary>
    IEnumerator Skill3Effect()
    {
        Instantiate(khoi2, cek3.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        Instantiate(skil3, cek3.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Each tag is tested separately, but a collider has a single tag, so at most one branch runs
    /// per contact.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        


        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so roll is 1..8 and a knockdown
            // happens on one hit in eight.
            int roll = Random.Range(1,9);
            // A knockdown launches the fighter at full speed and jumpHigh away from the hitter,
            // meaning toward +x when this object is right of it. Any other roll pushes it away at
            // half speed with vertical velocity zeroed.
            if(roll == 1)
            {
                die = true;
                if(transform.position.x > col.transform.position.x)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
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

        // box1 starts a hurt2 period and a knockdown without changing velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay1 always knocks down, with a fixed horizontal launch of 10 instead of speed.
        if(col.tag == "bay1")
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

    /// <summary>
    /// Setting the flags again on every physics step inside box1 restarts hurt2 after its timer
    /// ends, so Mau keeps draining until the fighter leaves.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
    }

    /// <summary>
    /// Handles cau1 when it arrives as a solid collider rather than a trigger, with the same roll
    /// and knockback.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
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
    /// Touching a wall in the air sets dinh, and touching it while grounded or leaving it clears
    /// dinh, so input is blocked only while airborne against a wall.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    

}
