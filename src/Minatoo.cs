/*
 * Drives a 2D fighter whose public methods only set flags, velocities or coroutines, which Update
 * then turns into motion and Animator parameters. A circle check each frame decides ground, which
 * gates jumps and skills. Held left/right speed is not applied while hurt, die or dinh is set.
 * Contacts tagged danh1, cau1, box1 and bay1 raise hurt and die and can knock the body away,
 * except while sk3 is running. The object tagged "ene", found once in Start, is what sk3 turns
 * toward and what bien jumps onto.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Played fighter driven from outside through MoveR/MoveL/Move0, Jumpp, Attackk and Skill1-3;
/// Update runs the timers that clear each state flag again.
/// </summary>
public class Minatoo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Held direction flags: MoveR/MoveL set them and only Move0 clears them, so both can be true,
	/// and then L, applied second in Update, wins.
	/// </summary>
	bool R,L;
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
	public GameObject kho;
	public bool sk1;
	public float demSkil1;

	public bool sk2;
	public float demSkil2;

	public bool sk3;
	public float demSkil3;
	public GameObject chop;
	public GameObject danhhh;

	/// <summary>
	/// Seconds since Skill1, Skill2 and Skill3 last fired: Update adds frame time to each, and each
	/// skill resets its own to 0.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;

	public bool hurt;
	public bool hurt1,hurt2;
	public float hu1,hu2;
	/// <summary>
	/// Seconds elapsed in the current hurt1 and hurt2 spells, compared against hu1 and hu2.
	/// </summary>
	float ht1,ht2;
		public bool die;

		public bool chet;

		public float Mau,mauMax;

		public GameObject plaa;

		public bool dinh;



	// Use this for initialization
	void Start () {
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		// Kept as the target whose position sk3's turning and the bien coroutine read.
		plaa = GameObject.FindGameObjectWithTag("ene");
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		activee = true;
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		Animm();
if(HealthPla.Mau <= 0){
			chet = true;
		}

		// OverlapCircle's collider result converts to true when any collider on layer mask las
		// lies within 0.1 units of cek; Animm ran above, so the Animator sees the previous frame's
		// value.
		ground = Physics2D.OverlapCircle(cek.transform.position,0.1f,las);
		// When this gate is closed, velocity.x keeps whatever a knockback, dash or Move0 last set.
		if(hurt == false && activee == true && die == false && dinh== false){
		if(R == true){
			mybody.velocity = new Vector2(speed,mybody.velocity.y);
		}
		if(L == true){
			mybody.velocity = new Vector2(-speed,mybody.velocity.y);
		}
		}
		if(ground == true){
			doubleJump =false;
		}

		// att stays on for MaxAttTimer seconds after Attackk, then clears; sk3 sets it true again
		// every frame.
		if(att == true){
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}

		// Skil
		if(sk1 == true){
			// sk1 (set by Skill2) lasts 2.5 s; while it is off the counter is held at 0, so the
			// next use starts fresh.
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 2.5f){
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}

		// sk2 (set by Skill1) lasts 0.5 s.
		if(sk2 == true){
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 0.5f){
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 =0;
		}
		// Every frame of sk3 starts a new turn coroutine, so facing follows plaa with a 0.1 s lag.
		if(sk3 == true){
			if(transform.position.x > plaa.transform.position.x){
			StartCoroutine(TurnLeft());
			}else{
				StartCoroutine(TurnRight());
			}
			
			att = true;
				demSkil3 += Time.deltaTime;
				// sk3 ends after 5 s only once sk1 and sk2 are both off; until then demSkil3 keeps
				// growing, so it ends on the first frame both are clear.
				if(demSkil3 > 5f && sk1 == false && sk2 == false){
					att  =false;
					demSkil3 = 0;
					sk3 = false;
				}
		}else{
			demSkil3 = 0;
		}

		// HURT
		if(hurt1 == true){
			// hurt1 drains Mau at 1 per second and hurt2 at 2 per second; with hu1 of 0.5 a hurt1
			// spell removes about 0.5.
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
				ht1 += Time.deltaTime;
				if(ht1>hu1){
					// When this spell ends, hurt and die stay set only if the hurt2 spell is still
					// running, so overlapping hits keep die set until both expire.
					die = die && hurt2;
					ht1 = 0;
					hurt = hurt2;
					hurt1 = false;
				}
		}
		if(hurt2 == true){
			Mau -= 2 * Time.deltaTime;
			HealthPla.TruNhiuMau();
				ht2 += Time.deltaTime;
				if(ht2 >hu2){
					die = die && hurt1;
					ht2 = 0;
					hurt = hurt1;
					hurt2 = false;
				}
		}
	}
		/// <summary>
		/// Facing is the sign of localScale.x; the flip lands 0.1 s after the coroutine starts.
		/// </summary>
		IEnumerator TurnLeft(){
			yield return new WaitForSeconds(0.1f);
			transform.localScale = new Vector3(-2.5f,2.5f,1);
		}
		IEnumerator TurnRight(){
			yield return new WaitForSeconds(0.1f);
			transform.localScale = new Vector3(2.5f,2.5f,1);
		}
		/// <summary>
		/// Copies the state flags and the absolute horizontal speed into Animator parameters once
		/// per frame.
		/// </summary>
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

	public void MoveR(){
		transform.localScale = new Vector3(2.5f,2.5f,1);
		R = true;
	}
	public void MoveL(){
		transform.localScale = new Vector3(-2.5f,2.5f,1);
		L = true;
	}
	/// <summary>
	/// Clears both held directions and stops horizontal motion at once, keeping vertical speed.
	/// </summary>
	public void Move0(){
		R = false;
		L = false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	/// <summary>
	/// The two branches differ on ground, so one call gives at most one jump; the air jump is
	/// allowed once until Update sees ground and clears doubleJump.
	/// </summary>
	public void Jumpp(){
		if(ground == true && activee == true){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if(ground == false && doubleJump == false && activee == true){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Sets att and nudges forward at a quarter of speed toward the side localScale.x faces.
	/// </summary>
	public void Attackk(){
		att = true;
		if(transform.localScale.x >0){
		mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	// Skil
	public void Skill1(){
		// Runs the short sk2 state; it needs ground, no hurt and neither sk2 nor sk3 active.
		if(ground == true  && hurt == false && sk2 == false && sk3 == false){
				t1 = 0;
			sk2 = true;
				StartCoroutine(Skill1Effect());
		}
	}
	/// <summary>
	/// Spawns kho at the fighter's position, then skil1 at its position 0.2 s later.
	/// </summary>
	IEnumerator Skill1Effect(){
		Instantiate(kho,transform.position,Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate(skil1,transform.position,Quaternion.identity);
	}
	/// <summary>
	/// Runs the 2.5 s sk1 state and, after 0.3 s, one dash at full speed toward the facing side.
	/// </summary>
	public void Skill2(){
		if(ground == true && hurt == false){
				t2 = 0;
			sk1 = true;
				StartCoroutine(Skill2Effect());
		}
	}
	IEnumerator Skill2Effect(){
		yield return new WaitForSeconds(0.3f);
		if(transform.localScale.x >0){
		mybody.velocity = new Vector2(speed,mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed,mybody.velocity.y);
		}
	}
	public void Skill3(){
		// Needs ground with sk1, sk2, hurt and die all off; once sk3 is set, later hits are
		// ignored until it ends.
		if(ground == true && sk2 == false && sk1 == false && hurt == false && die == false){
				t3 = 0;
			sk3 = true;
			myanim.Play("attack1");
			StartCoroutine(bien());
		}
	}
		
	/// <summary>
	/// With gravity off and danhhh shown, plays chop and jumps onto plaa five times at 0.3 s steps
	/// (1.5 s); MoveTowards with a 1000 cap lands on the target when it is within that distance,
	/// keeping this z. It then sets gravity to 3, moves 1 unit above plaa and holds skil3 for 2 s,
	/// finishing about 3.5 s in, before sk3's 5 s run.
	/// </summary>
	IEnumerator bien(){
		GetComponent<Rigidbody2D>().gravityScale = 0;
		danhhh.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		chop.GetComponent<AudioSource>().Play();
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,plaa.transform.position.y,transform.position.z),1000);
		yield return new WaitForSeconds(0.3f);
		chop.GetComponent<AudioSource>().Play();
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,plaa.transform.position.y,transform.position.z),1000);
		yield return new WaitForSeconds(0.3f);
		chop.GetComponent<AudioSource>().Play();
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,plaa.transform.position.y,transform.position.z),1000);
		yield return new WaitForSeconds(0.3f);
		chop.GetComponent<AudioSource>().Play();
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,plaa.transform.position.y,transform.position.z),1000);
		yield return new WaitForSeconds(0.3f);
		chop.GetComponent<AudioSource>().Play();
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,plaa.transform.position.y,transform.position.z),1000);
		danhhh.SetActive(false);
		GetComponent<Rigidbody2D>().gravityScale = 3;
		myanim.SetBool("skil3",true);
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x,plaa.transform.position.y+1,transform.position.z),1000);
		yield return new WaitForSeconds(2f);
		myanim.SetBool("skil3",false);

	}


	// HIT
		private void OnTriggerEnter2D(Collider2D col) {
			// danh1 starts hurt1; Random.Range(1,9) on ints gives 1 to 8, so 1 hit in 8 also sets
			// die and launches the body away at 10 with jumpHigh upward, while the rest push it 5
			// away with vertical speed zeroed.
			if(col.tag == "danh1" && sk3 == false){
				if(sk3 == false){
				GetComponent<AudioSource>().Play();
				hurt = true;
				hurt1 = true;
				}
					int roll = Random.Range(1,9);
					if(roll == 1){
						if(sk3 == false){
						die = true;
						}
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(10,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-10,jumpHigh);
						}
					}else{
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(5,0);
						}else{
							mybody.velocity = new Vector2(-5,0);
						}
					}
			}
			// cau1 triggers get the same roll but the faster hurt2 drain.
			if(col.tag == "cau1" && sk3 == false){
				if(sk3 == false){
					hurt = true;
					hurt2 = true;
				}
				int roll = Random.Range(1,9);
				if(roll == 1){
					if(sk3 == false){
					die = true;
					}
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(10,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-10,jumpHigh);
						}
					}else{
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(5,0);
						}else{
							mybody.velocity = new Vector2(-5,0);
						}
					}

			}

			// box1 sets hurt2 and die with no knockback; OnTriggerStay2D repeats this every
			// physics step while the overlap lasts.
			if(col.tag == "box1"){
				if(sk3 == false){
					hurt = true;
					hurt2 = true;
					die = true;
				}

			}
			// bay1 always sets die and launches, with no roll.
			if(col.tag =="bay1"){
				if(sk3 == false){
					hurt = true;
					hurt1 = true;
				die = true;
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(10,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-10,jumpHigh);
					}
				}
			}
		}

		void OnTriggerStay2D(Collider2D col){
			if(col.tag == "box1"){
				if(sk3 == false){
				hurt = true;
					hurt2 = true;
					die = true;
				}
			}
		}

		/// <summary>
		/// A solid cau1 collider gets the same handling as a cau1 trigger.
		/// </summary>
		private void OnCollisionEnter2D(Collision2D col) {
			if(col.gameObject.tag == "cau1" && sk3 == false){
				if(sk3 == false){
					hurt = true;
					hurt2 = true;
				}
				int roll = Random.Range(1,9);
				if(roll == 1){
					if(sk3 == false){
						die = true;
					}
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(10,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-10,jumpHigh);
						}
					}else{
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(5,0);
						}else{
							mybody.velocity = new Vector2(-5,0);
						}
					}

			}
		}
	
		/// <summary>
		/// Only wall contacts set or clear dinh: set in the air, cleared on the ground.
		/// </summary>
		private void OnCollisionStay2D(Collision2D col) {
			if(col.gameObject.tag == "wall" && ground == false){
				dinh = true;
			}else if (col.gameObject.tag == "wall"){
				dinh = false;
			}
		}

		/// <summary>
		/// Leaving any wall clears dinh, so held movement applies again.
		/// </summary>
		private void OnCollisionExit2D(Collision2D col) {
			if(col.gameObject.tag == "wall"){
				dinh = false;
			}
		}
}
