/*
 * Drives one enemy from Update, which runs timers, lets the random moves in Movve start only after
 * a three-second delay, turns to face the object tagged "pla", and attacks when its red sight line
 * hits the layers in mas. The skills share cooldown timers t1 to t3 with limits max1 to max3, and
 * each one spawns its object after a short coroutine delay. The trigger and collision callbacks
 * set the hurt1 or hurt2 flags and push the body away from whatever hit it. Update then drains Mau
 * while those flags are set and clears them once their time runs out. Animm copies the state flags
 * to the Animator every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TobiwaEnem : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public GameObject plaa;
	private bool R,L;
	public float speed;
	public float jumpHigh;
	public bool ground;
	public bool doubleJump;
	public Transform cek;
	public LayerMask las;
	public bool att;
	public float attTimer,MaxAttTimer;
	public GameObject skil1,skil11,skil111;
	public Transform cek1,cek2;
	public Transform cek3;
	public GameObject skil2;
	public GameObject skil3;
	public bool sk1,sk3;
	public float demSkil1,demSkil3;
	public Transform stat,endd,attt;
	public bool sight;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// Start delay in seconds, counted up to about 3 before Movve is allowed to run.
	/// </summary>
	public float demm;
	public float t1,t2,t3;
	public float max1,max2,max3;
	/// <summary>
	/// hurt blocks movement, attacks and skills, while hurt1 and hurt2 are the timed damage states
	/// that keep it set.
	/// </summary>
	public bool hurt,hurt1,hurt2;
	public float hu1,hu2;
	/// <summary>
	/// Time elapsed in hurt1 and hurt2, compared with hu1 and hu2.
	/// </summary>
	private float ht1,ht2;
	public bool die,chet;
	public float Mau,mauMax;



	// Use this for initialization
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
	
	// Update is called once per frame
	void Update () {
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Animm();
		if (HealthEne.Mau <= 0) {
			chet = true;
		}
		if (hurt == false && sk1 == false && sk3 == false && demm > 3 && chet == false) {
			Movve ();
		}

		ground = Physics2D.OverlapCircle (cek.transform.position, 0.1f, las);
		// A new coroutine starts every frame, so facing follows the player's side with a
		// half-second lag.
		if (transform.position.x > plaa.transform.position.x) {
			StartCoroutine (TurnLeft ());
		} else {
			StartCoroutine (TurnRight ());
		}
		if (ground == true) {
			doubleJump = false;
		}
		// Sight lines are frozen at their last values while hurt; no attack runs while hurt or dead.
		if (hurt == false) {
			Debug.DrawLine (stat.transform.position, endd.transform.position, Color.green);
			sight = Physics2D.Linecast (stat.transform.position, endd.transform.position, mas);
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			// sightAtt is true when anything on the mas layers crosses the line from stat to attt.
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);


		}
		if (sightAtt == true && hurt == false && chet == false) {
			Attackk ();
		} else {
			att = false;
		}

		// hurt1 drains Mau at 1 per second. When ht1 passes hu1, hurt and die stay set only if
		// hurt2 is still active, so an overlapping hurt2 keeps the enemy stunned.
		if (hurt1 == true) {
			Mau -= Time.deltaTime;
			HealthEne.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			// hurt2 drains twice as fast. With hu2 = 1, Mau drops by about 2 before hurt2 clears.
			Mau -= 2 * Time.deltaTime;
			HealthEne.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}

	}
	IEnumerator TurnLeft(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-2.5f, 2.5f, 1.0f);
	}
	IEnumerator TurnRight(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (2.5f, 2.5f, 1.0f);
	}
	void Animm(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	void Movve(){
		// Random.Range on ints excludes the max, so roll is 1 to 149; each band is a per-frame
		// chance, for example 10/149 to walk and 1/149 to jump.
		int roll = Random.Range (1, 150);
		if (hurt == false && att == false) {
			// Walks in the facing direction given by the sign of localScale.x, which the turn
			// coroutines set.
			if (roll >= 1 && roll <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}

			if (roll > 10 && roll < 15) {
				if (ground == true) {
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
				}
			}
			if (roll == 80) {
				Jumpp ();
			}

			if (roll > 20 && roll < 25) {
				if (t1 >= max1) {
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
					Skill1 ();
				}
			}
			if (roll > 30 && roll < 38) {
				if (t2 >= max2) {
					Skill2 ();
				}
			}
			if (roll > 40 && roll < 45) {
				// Skill3 is only tried when the player is within 8 units horizontally.
				if (Mathf.Abs (transform.position.x - plaa.transform.position.x) < 8) {
					if (t3 >= max3) {
						mybody.velocity = new Vector2 (0, mybody.velocity.y);
						Skill3 ();
					}
				}
			}
		}
	}
	/// <summary>
	/// On the ground the first branch sets the jump, and the second also runs and marks doubleJump.
	/// In the air, one more jump is allowed until Update sees ground again and clears the flag.
	/// </summary>
	public void Jumpp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// att set here makes Movve skip its actions while the enemy creeps forward at a quarter of its
	/// speed.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Resetting t1 starts the cooldown. The enemy leaps at 1.5 times jumpHigh, and the three
	/// objects appear at cek1 0.3 seconds later.
	/// </summary>
	public void Skill1(){
		if (ground == true && hurt == false) {
			t1 = 0;
			mybody.velocity = new Vector2 (0, jumpHigh*1.5f);
			StartCoroutine (Skill1Effect ());
		}
	}
	IEnumerator Skill1Effect(){
		if (hurt == false) {
			yield return new WaitForSeconds (0.3f);
			Instantiate (skil1, cek1.transform.position, Quaternion.identity);
			Instantiate (skil11, cek1.transform.position, Quaternion.identity);
			Instantiate (skil111, cek1.transform.position, Quaternion.identity);
		}
	}
	/// <summary>
	/// The animation trigger fires at once, but skil2 spawns at cek2 only after 0.6 seconds.
	/// </summary>
	public void Skill2(){
		if (ground == true && hurt == false) {
			t2 = 0;
			myanim.SetTrigger ("skil2");
			StartCoroutine (Skill2Effect ());
		}
	}
	IEnumerator Skill2Effect(){
		yield return new WaitForSeconds (0.6f);
		Instantiate (skil2, cek2.transform.position, Quaternion.identity);
	}
	public void Skill3(){
		if (hurt == false && ground == true) {
			t3 = 0;
			myanim.SetTrigger ("skil3");
			StartCoroutine (Skill3Effect ());
		}
	}
	IEnumerator Skill3Effect(){
		yield return new WaitForSeconds (0.1f);
		Instantiate (skil3, cek3.transform.position, Quaternion.identity);
	}


	/// <summary>
	/// Each tag chooses a hurt timer and a knockback. The push points away from the collider: if
	/// the enemy's x is greater than the collider's, the x velocity is positive.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// roll is 1 to 8, so a hit has a 1 in 8 chance to knock up and play the die animation;
			// otherwise it gives a flat push at half speed.
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// "cau" hits use hurt2, so they drain Mau at the faster rate.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// "box" sets the hurt flags without changing velocity.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" always knocks the enemy up, with a fixed horizontal speed of 10 rather than speed.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}
	}
	/// <summary>
	/// Reapplies the "box" flags every physics step while overlapping, so hurt2 keeps being set
	/// until contact ends.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
	}
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
	}
	/// <summary>
	/// Rolls again on every physics step while touching, so the 1-in-8 knock-up keeps getting fresh
	/// chances during sustained contact.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
	}
}
