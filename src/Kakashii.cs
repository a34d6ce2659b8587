/*
 * Drives a player-controlled fighter from button calls. MoveR, MoveL and Move0 set direction flags
 * that Update turns into horizontal velocity, while Jumpp, Attackk and the three skills act at
 * once or start coroutines. Update also runs the timers that end each attack or skill state, and
 * counts up t1 to t3, which KakashiControll compares with max1 to max3. It also drains Mau while a
 * hurt timer runs. The trigger and collision callbacks set the hurt, die and knockback state from
 * the tag of what was hit, and each damaging tag is ignored while sk3 is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Kakashii : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// MoveR and MoveL set these, and only Move0 clears both. Update applies L after R, so if both
	/// are set the body moves left.
	/// </summary>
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
	public bool sk1;
	public float demSkil1;
	public bool sk2;
	public float demSkil2;
	public bool sk3;
	public float demSkil3;
	public GameObject mat;
	public GameObject sett;
	public GameObject Kamu;
	/// <summary>
	/// Seconds since each skill last fired. Skill1 to Skill3 reset them to zero but do not test
	/// them against max1 to max3.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt is the shared stun flag. hurt1 and hurt2 are separate drain timers that last hu1 and
	/// hu2 seconds and may overlap.
	/// </summary>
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
	public GameObject plaa;
	public bool dinh;

	void Start () {
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		plaa = GameObject.FindGameObjectWithTag("ene");
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		activee = true;
	}

	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// Animm runs before ground is recomputed below, so the Animator sees the previous frame's
		// ground value.
		Animm();
		// chet follows the value read through HealthPla, not this object's own Mau.
		if (HealthPla.Mau <= 0){
			chet = true;
		}
		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
		// While any of these blocks input, velocity.x is left to knockback, skill or friction code
		// instead of the held direction.
		if (hurt == false && activee == true && die == false && dinh == false && sk3 == false){
			if (R == true){
				mybody.velocity = new Vector2(speed,mybody.velocity.y);
			}
			if (L == true){
				mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}
		}
		if (ground){
			doubleJump = false;
		}
		// att ends once attTimer passes MaxAttTimer; with MaxAttTimer 0.4, an attack shows for a
		// little over 0.4 s.
		if (att){
			attTimer += Time.deltaTime;
			if (attTimer>MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}
		if (sk1){
			demSkil1 += Time.deltaTime;
			if (demSkil1>2.5f){
				demSkil1 = 0;
				sk1 = false;
			}
		} else {demSkil1 = 0;}
		if (sk2){
			demSkil2 += Time.deltaTime;
			if (demSkil2>1.2f){
				demSkil2 = 0;
				sk2 = false;
			}
		} else {demSkil2 = 0;}
		// For the 3 s of sk3, att is forced on every frame. When sk3 ends, att is cleared and mat
		// hidden, which undoes what bien switched on.
		if (sk3){
			att = true;
			demSkil3 += Time.deltaTime;
			if (demSkil3>3f){
				att = false;
				mat.SetActive(false);
				demSkil3 = 0;
				sk3 = false;
			}
		} else {demSkil3 = 0;}
		// Drains Mau at 1 per second and calls HealthPla.TruMau every frame. When the timer runs
		// out, hurt and die stay set only if hurt2 is still running, so overlapping hits keep the
		// stun until both end.
		if (hurt1){
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1>hu1){
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if (hurt2){
			// Double the hurt1 rate; with both timers running, Mau falls by 3 per second.
			Mau -= 2*Time.deltaTime;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2>hu2){
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}
	}
	void Animm(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	public void MoveR(){
		// The sign of localScale.x records facing, which Attackk and Skill1Effect read to pick a
		// direction.
		transform.localScale = new Vector3(3.2f, 3.2f, 1f);
		R = true;
	}
	public void MoveL(){
		transform.localScale = new Vector3(-3.2f, 3.2f, 1f);
		L = true;
	}
	public void Move0(){
		R = false;
		L = false;
		// Zeroing velocity.x stops at once instead of sliding, since Update no longer sets it.
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	/// <summary>
	/// On the ground only the first branch runs. In the air the second gives one extra jump, and
	/// doubleJump stays true until Update sees ground again.
	/// </summary>
	public void Jumpp(){
		if (ground && activee == true){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (!ground && !doubleJump && activee == true){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x>0){
			// Nudges forward at a quarter of speed in the facing direction; with speed 8 that is
			// 2.
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		} else {mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);}
	}
	public void Skill1(){
		// Refused in the air, while hurt, or during another skill.
		if (ground && !hurt && !sk2 && sk3 == false){
			t1 = 0;
			sk1 = true;
			StartCoroutine(Skill1Effect());
		}
	}
	IEnumerator Skill1Effect(){
		// After 0.3 s the body is launched at full speed in the facing direction; sk1 itself lasts
		// 2.5 s in Update.
		yield return new WaitForSeconds(0.3f);
		if (transform.localScale.x>0){
			mybody.velocity = new Vector2(speed,mybody.velocity.y);
		} else {mybody.velocity = new Vector2(-speed,mybody.velocity.y);}
	}
	public void Skill2(){
		if (ground && !hurt && !sk3 && !sk1){
			t2 = 0;
			// Only fires the Animator trigger and resets t2.
			myanim.SetTrigger("skil2");
		}
	}
	public void Skill3(){
		if (ground && !sk2 && !sk1 && !hurt && !die){
			t3 = 0;
			// Horizontal velocity is zeroed now and again inside bien after its first wait.
			StartCoroutine(bien());
			mybody.velocity = new Vector2(0,mybody.velocity.y);
		}
	}
	/// <summary>
	/// Shows mat and spawns Kamu at plaa at once. At 0.5 s it moves onto plaa, at 0.6 s it sets
	/// sk3, and then it spawns four sett objects 0.1 s apart, the last at 1.0 s.
	/// </summary>
	IEnumerator bien(){
		mat.SetActive(true);
		Instantiate(Kamu,plaa.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		mybody.velocity = new Vector2(0,mybody.velocity.y);
		// With a step of 1000, MoveTowards reaches the target in one call unless it is more than
		// 1000 units away. The body snaps to plaa's x at height 1.
		transform.position = Vector3.MoveTowards(transform.position,new Vector3(plaa.transform.position.x,1,transform.position.z), 1000);
		yield return new WaitForSeconds(0.1f);
		sk3 = true;
		yield return new WaitForSeconds(0.1f);
		// Each sett spawns at height 11 above plaa's x at that moment, so later ones follow plaa
		// if it moves.
		Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(sett,new Vector3(plaa.transform.position.x,11,-1), Quaternion.identity);
	}
	/// <summary>
	/// Random.Range(1, 9) returns 1 to 8, so one hit in eight also sets die and launches 10 units
	/// sideways with jumpHigh upward. Other hits push 5 away and zero vertical speed. The push
	/// always points away from col.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1" && sk3 == false){
			if (sk3 == false){
				GetComponent<AudioSource>().Play();
				hurt = true;
				hurt1 = true;
			}
			int roll = Random.Range(1, 9);
			if (roll==1){
				if (sk3 == false){
					die = true;
				}
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(10,jumpHigh);
				} else {mybody.velocity = new Vector2(-10,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(5,0);
				} else {mybody.velocity = new Vector2(-5,0);}
			}
		}
		// Same as danh1 but starts the faster hurt2 drain and plays no sound.
		if (col.tag == "cau1" && sk3 == false){
			if (sk3 == false){
				hurt = true;
				hurt2 = true;
			}
			int roll = Random.Range(1, 9);
			if (roll==1){
				if (sk3 == false){
					die = true;
				}
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(10,jumpHigh);
				} else {mybody.velocity = new Vector2(-10,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(5,0);
				} else {mybody.velocity = new Vector2(-5,0);}
			}
		}
		// Always sets die, with no knockback and no roll.
		if (col.tag == "box1" && sk3 == false){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay1" && sk3 == false){
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2(10,jumpHigh);
			} else {mybody.velocity = new Vector2(-10,jumpHigh);}
		}
	}
	/// <summary>
	/// Re-arms hurt2 every physics step while overlapping, so draining continues for as long as the
	/// body stays inside.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box1" && sk3 == false){
			hurt = true;
			hurt2 = true;
			die = true;
		}
	}
	/// <summary>
	/// Handles cau1 on solid contact as well as on trigger, with the same one-in-eight roll.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "cau1" && sk3 == false){
			hurt = true;
			hurt2 = true;
			int roll = Random.Range(1, 9);
			if (roll==1){
				die = true;
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(10,jumpHigh);
				} else {mybody.velocity = new Vector2(-10,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(5,0);
				} else {mybody.velocity = new Vector2(-5,0);}
			}
		}
	}
	/// <summary>
	/// dinh is true while the fighter touches a wall in the air; a wall contact on the ground clears
	/// it again.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false){
			dinh = true;
		} else if (col.gameObject.tag == "wall") { dinh = false;}
	}
	/// <summary>
	/// Leaving a wall always clears dinh, whether grounded or not.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
