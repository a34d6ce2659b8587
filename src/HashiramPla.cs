/*
 * Runs a computer-controlled 2D fighter against the object tagged "ene". Each frame, Update
 * advances its timers, refreshes the animator, and moves the fighter through random rolls in Movve
 * once a three-second start delay has passed. It also attacks when the short line cast hits, and
 * counts down the two skill states and the two hurt states. Trigger and collision callbacks set
 * the hurt flags and knockback velocities that Update later counts down. Movement, attack and
 * skill code all read the facing from the sign of localScale.x.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HashiramPla : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	public GameObject Phatt;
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
	public GameObject skil1;
	public GameObject skil2;
	/// <summary>
	/// While true, Update keeps Phatt active and holds speed at 3 and jumpHigh at 0. Every hit
	/// handler ignores contacts. The state ends after 6 seconds.
	/// </summary>
	public bool sk2;
	public float demSkil2;
	/// <summary>
	/// While true, speed is 3, jumpHigh is 0 and jumps are blocked, and most hits push the fighter
	/// without starting a hurt state. The state ends after 10 seconds.
	/// </summary>
	public bool sk3 ;
	public float demSkil3;
	public GameObject Giaapp;
	/// <summary>
	/// Start delay: Movve runs only once this passes 3, and it stops growing after that.
	/// </summary>
	public float demm;
	public Transform stat;
	public Transform endd;
	public Transform attt;
	public bool sight;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// Cooldown clocks for Skill1 to Skill3, compared with max1 to max3. Each one resets only when
	/// its skill actually fires.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	/// <summary>
	/// Lengths in seconds of the light (hurt1) and heavy (hurt2) damage states, which Update counts
	/// with ht1 and ht2.
	/// </summary>
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	
	void Start ()
	{
		Mau = mauMax;
		demm = 0;
		t1  =0; t2 =0 ;  t3 = 0;
		plaa = GameObject.FindGameObjectWithTag ("ene");
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	

	void Update () 
	{
		if (demm < 3){
			demm += Time.deltaTime;
		}
		t1+= Time.deltaTime;
		t2+= Time.deltaTime;
		t3+= Time.deltaTime;
		
		// Animm runs before this frame's state changes, so the animator shows the state left by
		// the previous frame and by the physics callbacks.
		Animm ();
		// Death is read from the shared HealthPla.Mau, not from this object's own Mau. Nothing in
		// this class clears chet, so once it is set, movement and attacks stop.
		if(HealthPla.Mau <= 0){
			chet = true;
		}
		if (!hurt && demm > 3 && !chet) {
			Movve ();
		}
		ground = Physics2D.OverlapCircle (cek.transform.position, 0.1f, las);
		// A coroutine starts every frame and each one sets the scale after 0.5 s, so facing
		// follows where the opponent stood half a second earlier.
		if(transform.position.x > plaa.transform.position.x){
			StartCoroutine(TurnLeft());		}
		else{
			StartCoroutine(TurnRight());
		}
		if (ground) {
			doubleJump = false;
		}
		if (! hurt){
			Debug.DrawLine (stat.transform.position, endd.transform.position, Color.green);
			sight = Physics2D.Linecast (stat.transform.position, endd.transform.position, mas);
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// sightAtt keeps its last value while hurt; no attack runs while hurt or dead.
		if (sightAtt && !hurt && !chet) {
			Attackk ();
		} else {
			att = false;
		}
		if(sk2){
			Phatt.SetActive(true);
			// These fixed values overwrite whatever speed and jumpHigh were set to. After any
			// skill ends, the fighter runs at 10 and jumps at 12.
			speed = 3.0f;
			jumpHigh = 0f;
			demSkil2+= Time.deltaTime;
			if(demSkil2 > 6){
				Phatt.SetActive(false);
				// If sk3 is still on, its block below sets speed and jumpHigh back to 3 and 0 in
				// this same frame.
				jumpHigh = 12f;
				speed = 10.0f;
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else{
			demSkil2 = 0;
		}
		if(sk3){
			// Random.Range with ints excludes the upper bound, so roll runs from 1 to 9 and the extra
			// attack animation plays on about one frame in nine.
			int roll = Random.Range (1, 10);
			if(roll == 3 && !sk2){
				Giaapp.GetComponent<Animator>().Play("attack");
			}
			speed = 3.0f;
			jumpHigh = 0f;
			demSkil3+= Time.deltaTime;
			if(demSkil3 > 10){
				jumpHigh = 12f;
				speed = 10.0f;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			demSkil3 = 0;
		}
		if (hurt1) {
			// Drains one unit per second, so with hu1 = 0.5 about 0.5 is lost before the state
			// ends.
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
			ht1+= Time.deltaTime;
			if(ht1 > hu1){
				// When the light state ends, hurt and die stay on only if the heavy state is still
				// running; the heavy state below does the same in reverse.
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if (hurt2) {
			// Twice the light rate, so with hu2 = 1 about 2 units are lost.
			Mau -= (2f*Time.deltaTime);
			HealthPla.TruNhiuMau();
			ht2+= Time.deltaTime;
			if(ht2 > hu2){
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}
	}
	IEnumerator TurnLeft(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale= new Vector3(-2.5f,2.5f,1f);
	}
	IEnumerator TurnRight(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale= new Vector3(2.5f,2.5f,1f);
	}
	void Animm()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		Giaapp.GetComponent<Animator>().SetBool("skil2",sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die",die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	void Movve()
	{
		// roll runs from 1 to 149 on each frame. Values 1 to 10 walk forward, 11 to 14 stop when
		// grounded, and the single values 20, 30, 40 and 80 trigger skills or a jump.
		int roll = Random.Range (1, 150);
		// Update already skips Movve while hurt, so here only an ongoing attack blocks the roll.
		if (!hurt && !att) {
			if (roll >= 1 && roll <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (roll > 10 && roll < 15 && ground) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
			}
			if (roll==80)
			{
				Jumpp();
			}
			if (roll == 20 && t1 >= max1) {
				// Velocity is zeroed even when Skill1 declines because the fighter is airborne.
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill1 ();
			}
			if (roll == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (roll == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill3 ();
			}
		}
	}
	public void Jumpp()
	{
		// During sk2 jumpHigh is 0, so both branches leave the fighter with no upward speed.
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
			// Moves toward the facing side at a quarter of speed, for example 2.5 when speed is
			// 10.
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		if (ground && !hurt) {
			t1 = 0;
			Instantiate (skil1, new Vector3 (transform.position.x, transform.position.y, 1f),Quaternion.identity);
		}
	}
	public void Skill2()
	{
		if (ground && !hurt) {
			if(!sk3){
				t2 = 0;
				// skil2 appears at a fixed world point rather than near the fighter. During sk3,
				// the call starts the sk2 state instead.
				Instantiate (skil2, new Vector3 (0, -4.4f, -2f),Quaternion.identity);
			}
			else{
				t2 = 0;
				sk2 = true;
				Phatt.SetActive(true);
			}
		}
	}
	public void Skill3()
	{
		if (ground){
			t3 = 0;
			sk3 = true;
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(!sk2){
			if(col.tag == "danh1"){
				// During sk3 no hurt state starts, but the knockback below still applies. Because
				// jumpHigh is then 0, a launch becomes a flat push of 10.
				if(!sk3){
					GetComponent<AudioSource>().Play();
					hurt = true;
					hurt1 = true;
				}
				// One chance in eight (roll from 1 to 8) for a launching knockback; otherwise a flat
				// push of 5 away from the collider.
				int roll = Random.Range(1,9);
				if(roll == 1){
					if(!sk3){
						die = true;
					}
					if(transform.position.x > col.transform.position.x){
						mybody.velocity=new Vector2(10f,jumpHigh);
					}
					else{
						mybody.velocity=new Vector2(-10f,jumpHigh);
					}
				}else{
					if(transform.position.x > col.transform.position.x){
						mybody.velocity=new Vector2(5f,0);
					}
					else{
						mybody.velocity=new Vector2(-5f,0);
					}
				}
			}
			if(col.tag == "cau1"){
				if(!sk3){
					hurt = true;
					hurt2 = true;
				}
				int roll = Random.Range(1,9);
				if(roll == 1){
					if(!sk3){
						die = true;
					}
					if(transform.position.x > col.transform.position.x){
						mybody.velocity=new Vector2(10f,jumpHigh);
					}
					else{
						mybody.velocity=new Vector2(-10f,jumpHigh);
					}
				}else{
					if(transform.position.x > col.transform.position.x){
						mybody.velocity=new Vector2(5f,0);
					}
					else{
						mybody.velocity=new Vector2(-5f,0);
					}
				}
			}
			if(col.tag == "box1"){
				if(!sk3){
					hurt = true;
					hurt2 = true;
					die = true;
				}
			}
			// Unlike the other tags, this one hurts, marks die and launches even during sk3.
			if(col.tag == "bay1"){
				hurt = true;
				hurt1 = true;
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(10f,jumpHigh);
				}
				else{
					mybody.velocity=new Vector2(-10f,jumpHigh);
				}
			}
		}
	}
	/// <summary>
	/// Runs on every physics step while a box1 trigger overlaps, so hurt2 is set again soon after
	/// Update ends it, for as long as the overlap lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(!sk2){
			if(col.tag == "box1"){
				if(!sk3){
					hurt = true;
					hurt2 = true;
					die = true;
				}
			}
		}
	}
	void OnCollisionEnter2D(Collision2D col) {  
		if(!sk2){
			// Unlike the trigger handler, a solid cau1 contact during sk3 causes no knockback at
			// all.
			if (col.gameObject.tag == "cau1" && !sk3) {
				hurt = true;
				hurt2 = true;
				int roll = Random.Range(1,9);
				if(roll == 1){
					die = true;
					if(transform.position.x > col.transform.position.x){
						mybody.velocity=new Vector2(10f,jumpHigh);
					}
					else{
						mybody.velocity=new Vector2(-10f,jumpHigh);
					}
				}else{
					if(transform.position.x > col.transform.position.x){
						mybody.velocity=new Vector2(5f,0);
					}
					else{
						mybody.velocity=new Vector2(-5f,0);
					}
				}
			}
		}
	}
}
