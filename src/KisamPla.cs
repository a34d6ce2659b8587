/*
 * Drives a computer-controlled fighter that faces and fights the object tagged "ene". Each frame,
 * Update advances the timers, pushes state to the Animator, lets Movve pick a random action once a
 * three-second start delay has passed, senses ground and line of sight with physics casts, and
 * counts down the skill and hurt states. Each of the three skills has its own cooldown: it is
 * ready when t1, t2 or t3 reaches max1, max2 or max3. Trigger and collision callbacks set hurt
 * flags and knockback. While a hurt flag holds, Mau and HealthPla drain every frame until its hu1
 * or hu2 time runs out.
 */
using UnityEngine;
using System.Collections;

public class KisamPla : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;

	public GameObject song;
	public GameObject plaa;

	bool R;
	bool L;

	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set each frame by a 0.1-radius circle at cek against las, and while true it clears
	/// doubleJump.
	/// </summary>
	public bool ground;
	/// <summary>
	/// True once the air jump has been spent.
	/// </summary>
	public bool doubleJump;
	public Transform cek;
	public LayerMask las;

	/// <summary>
	/// Raised by Attackk while sightAtt holds and lowered on any other frame; Movve takes no random
	/// action while it is set.
	/// </summary>
	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public GameObject skil1;
	public Transform cek1;
	public Transform cek2;
	public GameObject skil2;

	public GameObject skil3;

	/// <summary>
	/// sk1 and sk3 stay on for just over 1 and 3 seconds, counted by demSkil1 and demSkil3; while
	/// either is on, Update does not call Movve.
	/// </summary>
	public bool sk1;
	public bool sk3;
	public float demSkil1;
	public float demSkil3;

	/// <summary>
	/// Grows from 0 until it reaches 3 and then stops, so Movve waits just over three seconds after
	/// Start.
	/// </summary>
	public float demm;

	/// <summary>
	/// The linecast from stat to endd fills sight, and the one from stat to attt fills sightAtt,
	/// which is what starts Attackk.
	/// </summary>
	public Transform stat;
	public Transform endd;
	public Transform attt;
	public bool sight;
	public bool sightAtt;
	public LayerMask mas;

	/// <summary>
	/// Seconds since each skill last fired; each skill resets its own timer to 0.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;

	/// <summary>
	/// hurt is the overall stun flag. hurt1 drains 1 Mau per second for hu1 seconds and hurt2
	/// drains 2 per second for hu2 seconds, timed by ht1 and ht2.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;

	/// <summary>
	/// chet is set once HealthPla.Mau is 0 or below and is never cleared in this class.
	/// </summary>
	public bool die;
	public bool chet;

	/// <summary>
	/// Reset to mauMax in Start, but the death check in Update reads HealthPla.Mau.
	/// </summary>
	public float Mau;
	public float mauMax;

	// Use this for initialization
	void Start () {

		Mau = mauMax;

		demm = 0;

		t1 = 0;
		t2 = 0;
		t3 = 0;

		// Takes the first object tagged "ene"; Update dereferences it every frame, so one must
		// exist when Start runs.
		plaa = GameObject.FindGameObjectWithTag("ene");

		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {

		if(demm < 3){
			demm += Time.deltaTime;
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// Runs before this frame's ground and att updates, so the Animator gets last frame's
		// values for them.
		Animm();

		if(HealthPla.Mau <= 0){
			chet = true;
		}

		// Skill and hurt states freeze the random choices, but the attack check below still runs.
		if(!sk1 && !sk3 && !hurt && demm > 3 && !chet){
			Movve();
		}

		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);

		// A coroutine starts every frame and sets localScale after 0.5 s, so facing lags the
		// target by half a second. Movve and Attackk read the sign of localScale.x as forward.
		if(transform.position.x > plaa.transform.position.x){
			StartCoroutine(TurnLeft());
		}
		else{
			StartCoroutine(TurnRight());
		}

		if(ground){
			doubleJump = false;
		}

		// Sight is only refreshed when not hurt; no attack runs while hurt or dead.
		if(!hurt){
			Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
			sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);

			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}

		if(sightAtt && !hurt && !chet){
			Attackk();
		}
		else{
			att = false;
		}

		// sk1 ends on the first frame where demSkil1 passes 1.
		if(sk1)
		{
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else{
			demSkil1 = 0;
		}

		if(sk3)
		{
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 3f)
			{
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			demSkil3 = 0;
		}

		// The two damage kinds can overlap. For example, with both active Mau falls 3 per second,
		// and if hurt1 expires first, hurt stays true because hurt2 still holds.
		if(hurt1){
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if(ht1 > hu1){
				// die is kept only if the other kind of damage is still running.
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if(hurt2){
			Mau -= 2f * Time.deltaTime;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if(ht2 > hu2){
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}


	}
	/// <summary>
	/// The ±3 scale sets both facing and sprite size, so a size change must be made in both
	/// coroutines.
	/// </summary>
	IEnumerator TurnLeft(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-3f, 3f, 1);
	}
	IEnumerator TurnRight(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (3f, 3f, 1);
	}

	/// <summary>
	/// These parameter names must match the Animator controller's parameters.
	/// </summary>
	void Animm(){
		myanim.SetBool("ground", ground);

		myanim.SetBool("att", att);

		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil3", sk3);

		myanim.SetBool("hurt", hurt);

		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);

		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	void Movve(){
		// Random.Range with ints excludes the upper bound, so roll is 1..149 and each exact value
		// below has about a 1 in 149 chance per frame.
		int roll = Random.Range(1, 150);
		if(!hurt && !att){
			// roll 1..10 walks forward, roll 11..14 stops only when grounded, and the exact values 20,
			// 30, 40 and 80 try the skills and the jump.
			if(roll >= 1 && roll <= 10){
				if(transform.localScale.x > 0){
					mybody.velocity = new Vector2( speed, mybody.velocity.y);
				}
				else {
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			if(roll > 10 && roll < 15 && ground){
				mybody.velocity = new Vector2( 0, mybody.velocity.y);
			}
			if(roll == 80){
				Jumpp();
			}
			// A skill also needs its cooldown; a roll of 20 while t1 is below max1 does nothing.
			if(roll == 20 && t1 >= max1){
				mybody.velocity = new Vector2( 0, mybody.velocity.y);
				Skill1();
			}
			if(roll == 30 && t2 >= max2){
				Skill2();
			}
			if(roll == 40 && t3 >= max3){
				mybody.velocity = new Vector2( 0, mybody.velocity.y);
				Skill3();
			}
		}
	}

	/// <summary>
	/// On the ground both branches run and doubleJump ends up true, and Update clears it again
	/// while grounded. After walking off a ledge, doubleJump is still false, so one air jump is
	/// allowed.
	/// </summary>
	public void Jumpp()
	{
		if(ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if(!doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Moves forward at a quarter of speed in the facing direction.
	/// </summary>
	public void Attackk()
	{
		att = true;
		if(transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}
		else {
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Works only when grounded and not hurt. It spawns song at a fixed world position and skil1 at
	/// cek1's position.
	/// </summary>
	public void Skill1()
	{
		if(ground && !hurt){
			t1 = 0;

			sk1 = true;
			Instantiate(song, new Vector3 (0, -4.6f, 0.6f), Quaternion.identity);
			Instantiate(skil1, cek1.transform.position, Quaternion.identity);
		}
	}

	public void Skill2()
	{
		if(ground && !hurt){
			t2 = 0;

			StartCoroutine(Skill2Effect());
		}
	}
	/// <summary>
	/// The two skil2 spawns are 0.5 s apart, and the second uses cek2's position at that moment.
	/// hurt is checked only once, at the start.
	/// </summary>
	IEnumerator Skill2Effect(){
		if(!hurt){
			Attackk();
			Instantiate(skil2, cek2.transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.5f);
			Instantiate(skil2, cek2.transform.position, Quaternion.identity);
		}
	}
	/// <summary>
	/// Only ground is checked here; Skill3Effect checks hurt once when it starts.
	/// </summary>
	public void Skill3()
	{
		if(ground){

			sk3 = true;
			t3 = 0;

			StartCoroutine(Skill3Effect());
		}
	}
	/// <summary>
	/// Two song spawns 0.1 s apart, then 15 skil3 spawns at the fighter's current position, 0.1 s
	/// apart: about 1.5 s in total, inside the 3 s sk3 window.
	/// </summary>
	IEnumerator Skill3Effect(){
		if(!hurt){
			Instantiate(song, new Vector3 (0, -4.6f, 0.6f), Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(song, new Vector3 (0, -4.6f, 0.6f), Quaternion.identity);

			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
			yield return new WaitForSeconds (0.1f);
			Instantiate(skil3, transform.position, Quaternion.identity);
		}
	}

	public void Dauu(){
		// 1 in 8 (roll is 1..8) gives a high launch with the die flag; otherwise it gives a
		// horizontal push at half speed away from plaa.
		int roll = Random.Range(1, 9);
		if(roll == 1){
			die = true;
			// Direction is measured from plaa, not from whatever hit.
			if(transform.position.x > plaa.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		else{
			if(transform.position.x > plaa.transform.position.x){
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}
	}

	// Mau

	void OnTriggerEnter2D(Collider2D col){
		// danh1 plays the hit sound and starts light damage. One hit in 8 launches away from the
		// collider with die set; the others push at half speed.
		if(col.tag == "danh1"){
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;

			int roll = Random.Range(1, 9);
			if(roll == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// cau1 starts heavy damage with the same knockback roll but no sound.
		if(col.tag == "cau1"){
			hurt = true;
			hurt2 = true;
			int roll = Random.Range(1, 9);
			if(roll == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// box1 starts heavy damage and die with no knockback. OnTriggerStay2D sets the flags again
		// on every physics step, so the damage continues while the fighter stays inside.
		if(col.tag == "box1"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// bay1 always launches at a fixed horizontal 10, whatever speed is.
		if(col.tag == "bay1"){
			hurt = true;
			hurt1 = true;
			die = true;

			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(10, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-10, jumpHigh);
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

	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag == "cau1"){
			hurt = true;
			hurt2 = true;

			int roll = Random.Range(1, 9);
			if(roll == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}		
		}
	}
	/// <summary>
	/// Rolls again on every physics step while touching, so long contact keeps re-rolling the
	/// 1-in-8 launch.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag == "cau1"){
			hurt = true;
			hurt2 = true;

			int roll = Random.Range(1, 9);
			if(roll == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}		
		}
	}

}
