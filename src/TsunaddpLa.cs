/*
 * Runs a computer-controlled fighter that faces and approaches plaa, the object tagged ene. After
 * a 3 s start delay, Update calls Movve each frame, which rolls a random number to walk, stop,
 * jump or fire a skill once that skill's cooldown allows. Linecasts toward stat's endpoints decide
 * when to attack. Its damage handling mirrors the player's: tagged hits set hurt flags and
 * knockback, and the hurt timers drain Mau and call the same HealthPla methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TsunaddpLa : MonoBehaviour {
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
	public bool sk2;
	public float demSkil1;
	public float demSkil2;
	/// <summary>
	/// Start-up delay: it counts to 3 s, and Movve is blocked until it passes.
	/// </summary>
	public float demm;
	public Transform stat;
	public Transform endd;
	public Transform attt;
	/// <summary>
	/// Both come from linecasts against mas: sight from stat to endd, sightAtt from stat to attt.
	/// They are refreshed only while not hurt, so they hold their last value during a stun.
	/// </summary>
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

	void Start () {
		Mau = mauMax;
		demm = 0;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		plaa = GameObject.FindGameObjectWithTag("ene");
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	void Update () {
		if (demm<3){
			demm+=Time.deltaTime;
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Animm();
		// chet reads the value kept by HealthPla, so it can become true from damage dealt to
		// either fighter.
		if (HealthPla.Mau <= 0){
			chet = true;
		}
		// The AI decides nothing during a skill, a stun, the start delay, or once chet is set.
		if (!sk1 && !sk2 && !hurt && demm>3 && !chet){
			Movve();
		}
		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
		// A new coroutine starts every frame, and each flips facing 0.5 s later. Facing follows
		// plaa's side with half a second of lag.
		if (transform.position.x > plaa.transform.position.x){
			StartCoroutine(TurnLeft());
		} else { StartCoroutine(TurnRight()); }
		if (ground){
			doubleJump = false;
		}
		if (hurt == false){
			Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
			sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// Attacks every frame while sightAtt holds, which keeps att true and keeps resetting the
		// quarter-speed creep.
		if (sightAtt && !hurt && !chet){
			Attackk();
		} else {att = false;}
		if (sk1){
			demSkil1 += Time.deltaTime;
			// sk1 lasts 0.5 s, long enough for the 0.3 s dash in Skill1Effect to start.
			if (demSkil1>0.5f){
				demSkil1 = 0;
				sk1 = false;
			}
		} else {demSkil1 = 0;}
		if (sk2){
			demSkil2 += Time.deltaTime;
			if (demSkil2>1f){
				demSkil2 = 0;
				sk2 = false;
			}
		} else {demSkil2 = 0;}
		// Same drain scheme as the player fighter: 1 per second for hu1 seconds, with hurt and die
		// kept only if hurt2 still runs.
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
			// Twice the hurt1 rate; both timers together remove 3 per second.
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
	IEnumerator TurnLeft(){
		yield return new WaitForSeconds(0.5f);
		// Scale magnitude 3.3 and its sign set facing, which Movve, Attackk and Skill1Effect read.
		transform.localScale = new Vector3(-3.3f, 3.3f, 1f);
	}
	IEnumerator TurnRight(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(3.3f, 3.3f, 1f);
	}
	void Animm(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	void Movve(){
		// Random.Range with ints excludes the top value, so roll is 1 to 149. Each of the 20, 30 and
		// 40 slots fires on about 1 frame in 149 once its cooldown is up.
		int roll = Random.Range(1, 150);
		if (!hurt && !att){
			// roll from 1 to 10 walks in the facing direction, and roll from 11 to 14 stops, but only on
			// the ground.
			if (roll>=1 && roll<=10){
				if (transform.localScale.x>0){
					mybody.velocity = new Vector2(speed,mybody.velocity.y);
				} else {mybody.velocity = new Vector2(-speed,mybody.velocity.y);}
			}
			if (roll>10 && roll<15 && ground){
				mybody.velocity = new Vector2(0,mybody.velocity.y);
			}
			// Jumps on about one frame in 149 while Movve runs.
			if (roll==80){
				Jumpp();
			}
			if (roll==20 && t1>=max1){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if (roll==30 && t2>=max2){
				Skill2();
			}
			if (roll==40 && t3>=max3){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill3();
			}
		}
	}
	/// <summary>
	/// On the ground both branches run, so doubleJump is set at once, but Update clears it while
	/// ground stays true. In the air only one extra jump is allowed.
	/// </summary>
	public void Jumpp(){
		if (ground){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (!doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Sets att and nudges at a quarter of speed in the facing direction; Update clears att as soon
	/// as sightAtt is lost.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x>0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		} else {mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);}
	}
	public void Skill1(){
		// Refused in the air or while hurt. t1 resets here, so Movve's cooldown test waits max1
		// seconds again.
		if (ground && !hurt){
			t1 = 0;
			sk1 = true;
			StartCoroutine(Skill1Effect());
		}
	}
	IEnumerator Skill1Effect(){
		// After 0.3 s the body dashes at full speed in the facing direction.
		yield return new WaitForSeconds(0.3f);
		if (transform.localScale.x>0){
			mybody.velocity = new Vector2(speed,mybody.velocity.y);
		} else {mybody.velocity = new Vector2(-speed,mybody.velocity.y);}
	}
	public void Skill2(){
		// Sets sk2, which Update clears after 1 s and which blocks Movve meanwhile.
		if (ground && !hurt){
			t2 = 0;
			sk2 = true;
			StartCoroutine(Skill2Effect());
		}
	}
	IEnumerator Skill2Effect(){
		// hurt is checked before the wait, so a hit during the 0.2 s does not stop the spawn at
		// cek.
		if (!hurt){
			yield return new WaitForSeconds(0.2f);
			Instantiate(skil2,cek.transform.position, Quaternion.identity);
		}
	}
	public void Skill3(){
		// Spawns skil3 at cek1 at once; it sets no state flag and ignores hurt.
		if (ground){
			t3=0;
			Instantiate(skil3,cek1.transform.position, Quaternion.identity);
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		// One hit in eight, from Random.Range(1, 9), sets die and launches away at speed with
		// jumpHigh. Other hits push away at half speed and zero vertical speed.
		if (col.tag == "danh1"){
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int roll = Random.Range(1, 9);
			if (roll==1){
				die = true;
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {mybody.velocity = new Vector2(-speed,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				} else {mybody.velocity = new Vector2(-speed/2,0);}
			}
		}
		// Like danh1 but starts the hurt2 drain and plays no sound.
		if (col.tag == "cau1"){
			hurt = true;
			hurt2 = true;
			int roll = Random.Range(1, 9);
			if (roll==1){
				die = true;
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {mybody.velocity = new Vector2(-speed,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				} else {mybody.velocity = new Vector2(-speed/2,0);}
			}
		}
		// Always sets die, with no knockback.
		if (col.tag == "box1"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay1"){
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2(10,jumpHigh);
			} else {mybody.velocity = new Vector2(-10,jumpHigh);}
		}
	}
	void OnTriggerStay2D(Collider2D col){
		// Re-arms hurt2 every physics step inside box1, so draining lasts as long as the overlap.
		if (col.tag == "box1"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
	}
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "cau1"){
			hurt = true;
			hurt2 = true;
			int roll = Random.Range(1, 9);
			if (roll==1){
				die = true;
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {mybody.velocity = new Vector2(-speed,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				} else {mybody.velocity = new Vector2(-speed/2,0);}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col){
		// Re-rolls every physics step while touching cau1, so staying in contact quickly makes the
		// one-in-eight knockdown likely.
		if (col.gameObject.tag == "cau1"){
			hurt = true;
			hurt2 = true;
			int roll = Random.Range(1, 9);
			if (roll==1){
				die = true;
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {mybody.velocity = new Vector2(-speed,jumpHigh);}
			} else {
				if (transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				} else {mybody.velocity = new Vector2(-speed/2,0);}
			}
		}
	}
}
