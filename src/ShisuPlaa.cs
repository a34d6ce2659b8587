/*
 * Runs a computer-controlled fighter aimed at the object tagged "ene". After a three-second delay,
 * Movve rolls a random number each frame to walk, stop, jump or use a skill. The fighter attacks
 * while a linecast from stat to attt hits mask mas and turns to face its target half a second
 * late. Skill timers, the sk3 slowdown, hurt draining and tag-based hit reactions follow Gaaraa's
 * rules, except that knockback lifts by the full jumpHigh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShisuPlaa : MonoBehaviour {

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
	public Transform cek2;
	public GameObject skil2;
	public GameObject skil1;
	public bool sk1;
	public bool sk3;
	public float demSkil1;
	public float demSkil3;
	public GameObject Giaapp;
	public Transform stat;
	public Transform endd;
	public Transform attt;
	public bool sight;
	public bool sightAtt;
	public LayerMask mas;
	public float demm;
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


	// Use this for initialization
	void Start () {
		Mau = mauMax;
		demm = 0;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		// Start must find an object tagged "ene", because Update reads plaa's position every
		// frame.
		plaa = GameObject.FindGameObjectWithTag ("ene");
		mybody = GetComponent <Rigidbody2D> ();
		myanim = GetComponent <Animator> ();
	}

	// Update is called once per frame
	void Update () {
		// demm stops growing just past 3 and gates Movve, which gives the three-second start
		// delay.
		if (demm < 3) {
			demm += Time.deltaTime;
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Animm ();
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		// Movve needs the fighter to be not hurt and not dead (chet); die alone does not stop it.
		if (!hurt && demm > 3 && !chet) {
			Movve ();
		}
		ground = Physics2D.OverlapCircle (cek.transform.position, 0.1f, las);

		// A new TurnLeft or TurnRight coroutine starts every frame and each applies its facing 0.5
		// s later, so facing trails the target by half a second, with about 30 coroutines pending
		// at 60 fps.
		if (transform.position.x > plaa.transform.position.x) {
			StartCoroutine ("TurnLeft");

		} else {
			StartCoroutine ("TurnRight");

		}
		if (ground) {
			doubleJump = false;
		}
		if (!hurt) {
			Debug.DrawLine (stat.transform.position, endd.transform.position, Color.green);
			// sight and sightAtt keep their last values while hurt; no attack runs while hurt or dead.
			sight = Physics2D.Linecast (stat.transform.position, endd.transform.position, mas);

			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		if (sightAtt && !hurt && !chet) {
			Attackk ();
		} else {
			att = false;
		}
		// sk1 lasts 2 s, and during that time skil1 is shown only if sk3 is also on.
		if (sk1) {
			skil1.SetActive (sk3);
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 2) {
				demSkil1 = 0;
				sk1 = false;
			}

		}else {
			skil1.SetActive (false);
			demSkil1 = 0;
		}

		// As in Gaaraa, speed and jumpHigh are rewritten every frame: 3 and 0 during sk3, 10 and
		// 12 otherwise.
		if (sk3){
			// Random.Range with ints excludes the upper bound, so roll is 1 to 9 and the Giaapp
			// attack plays on about 1 frame in 9.
			int roll = Random.Range (1, 10);
			if (roll == 3) {
				Giaapp.GetComponent <Animator> ().Play ("attack");
			}
			speed = 3;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10) {
				demSkil3 = 0;
				sk3 = false;
			}
		}else {
			jumpHigh = 12;
			speed = 10;
			demSkil3 = 0;
		}

		// A light hit drains 1 Mau per second for hu1 seconds and leaves hurt and die set while
		// hurt2 is still running.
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
		// Heavy hit drains 2 Mau per second; hurt is cleared once both hurt1 and hurt2 have ended.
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
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	IEnumerator TurnLeft (){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-2.5f, 2.5f, 1);

	}
	IEnumerator TurnRight (){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (2.5f, 2.5f, 1);

	}
	void Movve(){
		// roll is 1 to 149, so each frame: 10/149 walk forward, 4/149 stop, and 1/149 each for jump
		// and each skill, with skills also gated by their cooldowns.
		int roll = Random.Range (1, 150);
		// Rolls happen once per frame, so rates scale with frame rate: at 60 fps a 1-in-149 action
		// comes about every 2.5 s on average.
		if (!hurt && !att) {
			if (roll >= 1 && roll <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);

				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}

			}
			if (roll > 10 && roll < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (roll == 80) {
				Jumpp ();
			}
			// Skill1 and Skill3 stop horizontal motion first, and each skill method also checks
			// ground, plus hurt for Skill1 and Skill2.
			if (roll == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (roll == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (roll == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}
	/// <summary>
	/// On the ground both branches run and doubleJump is set at once, then cleared on the next
	/// frame that is still grounded. No jump happens during sk3.
	/// </summary>
	public void Jumpp(){
		if (ground && !sk3) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump && !sk3) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);

		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	public void Skill1(){
		if (ground && !hurt) {
			t1 = 0;
			sk1 = true;
		}


	}
	/// <summary>
	/// Skill2Effect spawns four skil2 copies 0.1 s apart, each at cek2's position at the moment it
	/// spawns.
	/// </summary>
	public void Skill2(){
		if (ground && !hurt) {
			t2 = 0;
			myanim.SetTrigger ("skil2");
			StartCoroutine ("Skill2Effect");
		}


	}
	IEnumerator Skill2Effect(){
		yield return new WaitForSeconds (0.1f);
		Instantiate (skil2, cek2.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);
		Instantiate (skil2, cek2.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);
		Instantiate (skil2, cek2.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);
		Instantiate (skil2, cek2.transform.position, Quaternion.identity);
	}
	public void Skill3(){
		if (ground) {
			t3 = 0;
			sk3 = true;
		}


	}

	/// <summary>
	/// The hit rules match Gaaraa's: a 1-in-8 knockdown, hurt flags skipped during sk3, and bay1
	/// always hits. Knockback lifts by jumpHigh, which is 12, or 0 during sk3.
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
					mybody.velocity = new Vector2 (10, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-10, jumpHigh);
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
					mybody.velocity = new Vector2 (10, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-10, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (5, 0);
				} else {
					mybody.velocity = new Vector2 (-5, 0);
				}
			}


		}
		// box1 gives no knockback, and OnTriggerStay2D reapplies it on every physics step while
		// the two overlap.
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
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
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
	/// A solid cau1 contact during sk3 has no effect.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "cau1" && !sk3) {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-10, jumpHigh);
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
}
