/*
 * Drives a second fighter with the same public move, jump, attack, skill and hit methods; callers
 * set flags and Update turns them into velocity, Animator parameters and timed expiry. Skill1 and
 * Skill2 both start the 1 s sk1 state, each spawning its own prefab at its own marker, and the end
 * of sk1 sets activee true. Skill3 only holds sk3 for 5 s, during which jumpHigh is forced to 0,
 * so jumps and knockback lose their upward part. Unlike Minatoo, hits land at any time, and
 * knockback scales with speed.
 */
using UnityEngine;

public class Orochim : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Held directions from MoveR/MoveL, cleared only by Move0; L is applied after R in Update, so
	/// it wins when both are set.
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

	public GameObject skil1;
	public Transform cek1;

	public Transform cek2;
	public GameObject skil2;
	public bool sk1,sk3;
	public float demSkil1,demSkil3;
	/// <summary>
	/// Seconds since each skill last fired; each Skill method resets its own.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;

		public bool hurt;
	public bool hurt1,hurt2;
	public float hu1,hu2;
	float ht1,ht2;
		public bool die;

		public bool chet;

		public float Mau,mauMax;
		public bool dinh;
	// Use this for initialization
	void Start () {
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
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

		// True when any collider in las lies within 0.1 units of cek; Animm, called above, passes
		// on the previous frame's value.
		ground = Physics2D.OverlapCircle(cek.transform.position,0.1f,las);
		// Held speed is skipped while inactive, hurt, dying or while dinh is set.
		if(activee == true && hurt == false && die == false && dinh == false){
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

		if(att == true){
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}

		// Skil
		if(sk1 == true){
			// sk1 lasts just over 1 s, and its end also sets activee true.
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1f){
				demSkil1 = 0;
				sk1 = false;
				activee = true;
			}
		}else{
			demSkil1 = 0;
		}
		if(sk3 == true){
			// jumpHigh is written every frame, 0 during sk3 and 12 otherwise, so any inspector
			// value is replaced on the first Update.
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 5f){
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			jumpHigh = 12;
			demSkil3 =0;
		}

		// HURT
		if(hurt1 == true){
			// hurt1 costs 1 Mau per second for hu1 seconds and hurt2 costs 2 per second for hu2;
			// each spell's end keeps hurt and die only if the other spell is still running.
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
				ht1 += Time.deltaTime;
				if(ht1>hu1){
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
		transform.localScale = new Vector3(2.6f,2.6f,1);
		R = true;
	}
	public void MoveL(){
		transform.localScale = new Vector3(-2.6f,2.6f,1);
		L = true;
	}
	public void Move0(){
		R = false;
		L = false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	/// <summary>
	/// Also refused while die is set; one call gives at most one jump, because the two branches
	/// differ on ground.
	/// </summary>
	public void Jumpp(){
		if(ground == true && activee == true && die == false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if(ground == false && doubleJump == false && activee == true && die == false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// The attack nudge is a quarter of speed toward the facing side.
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
		// Needs ground and no hurt; spawns skil1 at cek1's current position.
		if(ground == true && hurt == false){
				t1 = 0;
			sk1 = true;
			Instantiate(skil1,cek1.transform.position,Quaternion.identity);
		}
	}
			public void Skill2(){
		if(ground == true && hurt == false){
				t2 = 0;
			// Sets the same sk1 flag as Skill1, so both share its 1 s window and Animator flag.
			sk1 = true;
			Instantiate(skil2,cek2.transform.position,Quaternion.identity);
		}
	}
	public void Skill3(){
		// Only sets sk3; its effect comes through the jumpHigh override and the skil3 Animator
		// flag in Update.
		if(ground == true  && hurt == false){
				t3 = 0;
			sk3 = true;
		}
	}



	// HIT
		private void OnTriggerEnter2D(Collider2D col) {
			// Random.Range(1,9) yields 1 to 8, so 1 danh1 hit in 8 sets die and launches at speed
			// with jumpHigh upward; the others push speed/2 away with vertical speed zeroed, so a
			// speed of 8 gives a sideways 4.
			if(col.tag == "danh1"){
				GetComponent<AudioSource>().Play();
				hurt = true;
				hurt1 = true;
					int roll = Random.Range(1,9);
					if(roll == 1){
						die = true;
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-speed,jumpHigh);
						}
					}else{
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed/2,0);
						}else{
							mybody.velocity = new Vector2(-speed/2,0);
						}
					}
			}
			// cau1 uses the same roll with the faster hurt2 drain.
			if(col.tag == "cau1"){
				hurt = true;
				hurt2 = true;
				int roll = Random.Range(1,9);
				if(roll == 1){
					die = true;
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-speed,jumpHigh);
						}
					}else{
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed/2,0);
						}else{
							mybody.velocity = new Vector2(-speed/2,0);
						}
					}

			}

			// box1 sets die with no knockback, and OnTriggerStay2D keeps setting it while the
			// overlap lasts.
			if(col.tag == "box1"){
				hurt = true;
					hurt2 = true;
					die = true;
			}
			// bay1 always sets die and launches, without a roll.
			if(col.tag =="bay1"){
				hurt = true;
					hurt1 = true;
				die = true;
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-speed,jumpHigh);
					}
			}
		}

		void OnTriggerStay2D(Collider2D col){
			if(col.tag == "box1"){
				hurt = true;
					hurt2 = true;
					die = true;
			}
		}

		/// <summary>
		/// A solid cau1 contact is handled like the cau1 trigger.
		/// </summary>
		private void OnCollisionEnter2D(Collision2D col) {
			if(col.gameObject.tag == "cau1"){
					hurt = true;
					hurt2 = true;
				int roll = Random.Range(1,9);
				if(roll == 1){
						die = true;
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed,jumpHigh);
						}else{
							mybody.velocity = new Vector2(-speed,jumpHigh);
						}
					}else{
						if(transform.position.x > col.transform.position.x){
							mybody.velocity = new Vector2(speed/2,0);
						}else{
							mybody.velocity = new Vector2(-speed/2,0);
						}
					}

			}
		}
	
		/// <summary>
		/// dinh is true only while touching a wall and not grounded; a wall contact on the ground clears
		/// it.
		/// </summary>
		private void OnCollisionStay2D(Collision2D col) {
			if(col.gameObject.tag == "wall" && ground == false){
				dinh = true;
			}else if (col.gameObject.tag == "wall"){
				dinh = false;
			}
		}

		/// <summary>
		/// Leaving a wall clears dinh, so held movement applies again.
		/// </summary>
		private void OnCollisionExit2D(Collision2D col) {
			if(col.gameObject.tag == "wall"){
				dinh = false;
			}
		}
}
