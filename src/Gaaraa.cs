/*
 * Runs a 2D fighter driven by calls from GaaraControll: those calls set movement flags or fire
 * actions, and Update turns the resulting state into Rigidbody2D velocity and Animator booleans
 * each frame. Skill timers t1–t3 count up without limit and are reset when a skill fires.
 * Tag-based trigger and collision callbacks set hurt flags, which Update drains over hu1 or hu2
 * seconds while lowering Mau and calling HealthPla.
 */
using UnityEngine;

public class Gaaraa : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public GameObject Giap;
	private bool R;
	private bool L;
	public bool activee;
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
	public Transform cek2;
	public GameObject skil2;
	public bool sk3;
	public float demSkil3;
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
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	public bool dinh;


	// Use this for initialization
	void Start () {
		
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent <Rigidbody2D> ();
		myanim = GetComponent <Animator> ();
		activee = true;
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Animm ();
		// chet follows the shared HealthPla.Mau, not this object's Mau, and nothing here clears
		// it.
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		ground = Physics2D.OverlapCircle (cek.transform.position, 0.1f, las);
		// R and L stay set until Move0, and if both are set L is applied last, so pressing right
		// and then left without a release moves left.
		if (activee && !hurt && !die && !dinh) {
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			} if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}

		}
		if (ground) {
			doubleJump = false;
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// speed and jumpHigh are overwritten every frame, so Inspector values are replaced: 3 and
		// 0 while sk3 lasts (10 s), and 10 and 10 otherwise.
		if (sk3){
			speed = 3.0f;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10) {
				demSkil3 = 0;
				sk3 = false;
			}
		}else {
			jumpHigh = 10;
			speed = 10;
			demSkil3 = 0;
		}
		// A light hit drains 1 Mau per second for about hu1 seconds. hurt and die stay set while a
		// heavy hit (hurt2) is still running.
		if (hurt1) {
			Mau -= Time.deltaTime;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if (hurt2) {
			Mau -= 2 * Time.deltaTime;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}
	
	}
	void Animm(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
	}
	public void MoveR(){
		transform.localScale = new Vector3 (2.8f, 3.2f, 1);
		R = true;

	}
	public void MoveL(){
		transform.localScale = new Vector3 (-2.8f, 3.2f, 1);
		L = true;

	}
	public void Move0(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	/// <summary>
	/// In the air one extra jump is allowed until landing resets doubleJump. During sk3 jumpHigh is
	/// 0, so a jump only cancels vertical speed.
	/// </summary>
	public void Jumpp(){
		if (ground && activee) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump && activee) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// The lunge is a quarter of speed in the direction given by the sign of localScale.x: 2.5
	/// normally and 0.75 during sk3.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);

		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
		if (Giap.activeSelf) {
			Giap.GetComponent <Animator> ().Play ("attack");
		}

	}
	/// <summary>
	/// This method checks only hurt, not t1 against max1.
	/// </summary>
	public void Skill1(){
		if (!hurt) {
			t1 = 0;
			Instantiate (skil1, cek1.transform.position, Quaternion.identity);
		}

	}
	public void Skill2(){
		if (ground && !hurt) {
			t2 = 0;
			Instantiate (skil2, cek2.transform.position, Quaternion.identity);
		}


	}
	public void Skill3(){
		if (ground) {
			t3 = 0;
			sk3 = true;
		}


	}
	/// <summary>
	/// During sk3 the hurt flags are skipped, but knockback still applies. Random.Range(1, 9) on
	/// ints yields 1 to 8, so roll == 1 is a 1-in-8 knockdown: it sets die and launches the body
	/// away from the hitter at (±10, jumpHigh/3), about 3.3 up. Otherwise the body is pushed ±5
	/// sideways with its vertical speed zeroed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
			if (!sk3) {
				GetComponent <AudioSource> ().Play ();
				hurt = true;
				hurt1 = true;
			}
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				if (!sk3) {
					die = true;
				}
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, jumpHigh/3);
				} else {
					mybody.velocity = new Vector2 (-10, jumpHigh/3);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (5, 0);
				} else {
					mybody.velocity = new Vector2 (-5, 0);
				}
			}

		}
		if (col.tag == "cau1") {
			if (!sk3) {
				hurt = true;
				hurt2 = true;
			}
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				if (!sk3) {
					die = true;
				}
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, jumpHigh/3);
				} else {
					mybody.velocity = new Vector2 (-10, jumpHigh/3);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (5, 0);
				} else {
					mybody.velocity = new Vector2 (-5, 0);
				}
			}
			

		}
		// box1 gives no knockback, and OnTriggerStay2D repeats it on every physics step while the
		// two overlap.
		if (col.tag == "box1") {
			if (!sk3) {
				hurt = true;
				hurt2 = true;
				die = true;
			}
			
		}
		if (col.tag == "bay1") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh/3);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh/3);
			}

		}
	}

	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box1") {
			if (!sk3) {
				hurt = true;
				hurt2 = true;
				die = true;
			}

		}
	}
	/// <summary>
	/// A solid cau1 contact during sk3 has no effect at all, not even knockback.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "cau1" && !sk3) {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, jumpHigh/3);
				} else {
					mybody.velocity = new Vector2 (-10, jumpHigh/3);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (5, 0);
				} else {
					mybody.velocity = new Vector2 (-5, 0);
				}
			}
		}
	}
	/// <summary>
	/// dinh is true only while touching a wall in the air. Any other contact reported in a step
	/// clears it, so with several contacts the last callback decides.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			if (!ground) {
				dinh = true;
			} else {
				dinh = false;

			}

		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
