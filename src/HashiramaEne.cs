/*
 * Runs a computer-controlled 2D fighter whose opponent is the object tagged "pla", and tracks its
 * death through the shared HealthEne. Update ticks the start delay and skill cooldowns, pushes
 * state to the animator, and rolls random movement in Movve. It also attacks when the short line
 * cast hits, and counts down the two skill states and the two damage-over-time states. The physics
 * callbacks react to the "danh", "cau", "box" and "bay" tags by setting hurt flags and knockback,
 * which Update then drains.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HashiramaEne : MonoBehaviour {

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
	/// Skill state lasting 6 seconds. It pins speed to 3 and jumpHigh to 0, shows Phatt, and makes
	/// every hit handler ignore contacts.
	/// </summary>
	public bool sk2;
	public float demSkil2;
	/// <summary>
	/// Skill state lasting 10 seconds. It pins speed to 3 and jumpHigh to 0, blocks Jumpp, and
	/// stops most hits from starting a hurt state.
	/// </summary>
	public bool sk3 ;
	public float demSkil3;
	public GameObject Giaapp;
	/// <summary>
	/// Seconds since start, capped just above 3. Movve waits until it passes 3.
	/// </summary>
	public float demm;
	public Transform stat;
	public Transform endd;
	public Transform attt;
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
	
	void Start ()
	{
		Mau = mauMax;
		demm = 0;
		t1  =0; t2 =0 ;  t3 = 0;
		// The opponent is looked up once. Update reads its position every frame to choose the
		// facing.
		plaa = GameObject.FindGameObjectWithTag ("pla");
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
		
		Animm ();
		// chet depends on HealthEne.Mau rather than this object's own Mau, and nothing in this
		// class ever clears it.
		if(HealthEne.Mau <= 0){
			chet = true;
		}
		if (!hurt && demm > 3 && !chet) {
			Movve ();
		}
		ground = Physics2D.OverlapCircle (cek.transform.position, 0.1f, las);
		// Each frame starts a new coroutine that applies the scale half a second later, so turning
		// lags the opponent's position by 0.5 s.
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
		if (sightAtt && !hurt && !chet) {
			Attackk ();
		} else {
			att = false;
		}
		if(sk2){
			Phatt.SetActive(true);
			speed = 3.0f;
			jumpHigh = 0f;
			demSkil2+= Time.deltaTime;
			if(demSkil2 > 6){
				Phatt.SetActive(false);
				// Restores fixed values of 12 and 10 rather than the earlier ones. An active sk3
				// block resets them to 0 and 3 right after.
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
			// An integer range of 1 to 10 yields 1 through 9, so the extra Giaapp attack fires on
			// roughly one frame in nine while sk3 lasts.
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
			Mau -= Time.deltaTime;
			HealthEne.TruMau();
			ht1+= Time.deltaTime;
			if(ht1 > hu1){
				// After hu1 seconds, hurt and die carry over only if hurt2 is still active. For
				// example, with hu1 = 0.5 the light state drains about 0.5 of Mau.
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if (hurt2) {
			// The heavy state drains 2 per second, so with hu2 = 1 about 2 of Mau is lost.
			Mau -= (2f*Time.deltaTime);
			HealthEne.TruNhiuMau();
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
		// Of 149 possible values, 1 to 10 walk and 11 to 14 halt on the ground. The values 20, 30
		// and 40 try skills 1 to 3 once their cooldowns are met, 80 jumps, and the rest change
		// nothing.
		int roll = Random.Range (1, 150);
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
		// A jump from the ground also sets doubleJump, but Update, which calls this through Movve,
		// clears it again that frame while the fighter is still grounded.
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
			// Moves toward the facing side at speed/4 during an attack, for example 2.5 at speed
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
				// Fixed spawn point. If sk3 is running, Skill2 turns on the sk2 state instead.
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
		// While sk2 is active, no contact below has any effect.
		if(!sk2){
			if(col.tag == "danh"){
				if(!sk3){
					GetComponent<AudioSource>().Play();
					hurt = true;
					hurt1 = true;
				}
				// Gives 1 to 8, so one hit in eight sets die (unless sk3) and launches with a
				// horizontal speed of 10 and jumpHigh. The rest push 5 sideways, away from the
				// collider.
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
			if(col.tag == "cau"){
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
			// A box contact starts the heavy state and die but applies no knockback.
			if(col.tag == "box"){
				if(!sk3){
					hurt = true;
					hurt2 = true;
					die = true;
				}
			}
			// This tag starts the light state and a launch even while sk3 is running.
			if(col.tag == "bay"){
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
	/// Fires on each physics step of a box overlap, re-setting hurt2 after Update clears it until
	/// the overlap ends.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(!sk2){
			if(col.tag == "box"){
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
			// A solid cau contact is skipped entirely during sk3, whereas the trigger version
			// still pushes the fighter.
			if (col.gameObject.tag == "cau" && !sk3) {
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
