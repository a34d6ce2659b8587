/*
 * Runs the same random fighting loop as KisamPla for a fighter that targets the object tagged
 * "pla" and reports to HealthEne; the difference is in its skills. Skill1 dashes after a delay, or
 * during sk3 spawns skil1 at cek1 instead. Skill2 only raises sk2 for 2 seconds. Skill3 starts a
 * 10-second state that cuts speed to 3 and jumpHigh to 0, blocks jumping, and stops hurt and die
 * from every hit except "bay". Update rewrites speed and jumpHigh every frame.
 */
using UnityEngine;
using System.Collections;

public class Sasuk2 : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;

	public GameObject plaa;

	bool R;
	bool L;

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
	public bool sk1;
	public float demSkil1;

	/// <summary>
	/// sk2 lasts just over 2 seconds, and during it skil2 is shown only if sk3 is also on.
	/// </summary>
	public bool sk2;
	public float demSkil2;

	public GameObject skil2;

	// Sk3
	public bool sk3;
	/// <summary>
	/// Counts up to 10 seconds while sk3 is on.
	/// </summary>
	public float demSkil3;
	public GameObject Giaapp;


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

		plaa = GameObject.FindGameObjectWithTag("pla");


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

		Animm();

		if(HealthEne.Mau <= 0){
			chet = true;
		}

		// Unlike KisamPla, skill states do not stop Movve; only hurt, the start delay and chet do.
		if(!hurt && demm > 3 && !chet){
			Movve();
		}

		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
		
		if(transform.position.x > plaa.transform.position.x){
			StartCoroutine(TurnLeft());
		}
		else{
			StartCoroutine(TurnRight());
		}
		
		if(ground){
			doubleJump = false;
		}
		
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
		
		if(sk1)
		{
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 2.5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else{
			demSkil1 = 0;
		}

		if(sk2)
		{
			if(sk3){
				skil2.SetActive(true);
			}

			demSkil2 += Time.deltaTime;
			if(demSkil2 > 2f)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else{
			skil2.SetActive(false);
			demSkil2 = 0;
		}

		if(sk3)
		{
			// Roll is 1 to 9, so about one frame in nine restarts Giaapp's "attack" state, and how
			// often that happens depends on frame rate.
			int roll = Random.Range(1, 10);
			if(roll == 3){
				Giaapp.GetComponent<Animator>().Play("attack");	
			}

			// Written every frame, as 3 and 0 during sk3 and 10 and 12 otherwise, so any Inspector
			// values are replaced on the first Update.
			speed = 3;
			jumpHigh = 0;

			demSkil3 += Time.deltaTime;
			if(demSkil3 > 10f)
			{
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			jumpHigh = 12;
			speed = 10;
			demSkil3 = 0;
		}


		// Same damage timers as KisamPla, draining HealthEne instead.
		if(hurt1){
			Mau -= Time.deltaTime;
			HealthEne.TruMau();
			ht1 += Time.deltaTime;
			if(ht1 > hu1){
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if(hurt2){
			Mau -= 2f * Time.deltaTime;
			HealthEne.TruNhiuMau();
			ht2 += Time.deltaTime;
			if(ht2 > hu2){
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}
	
	}
	IEnumerator TurnLeft(){
		yield return new WaitForSeconds (0.5f);
		// The ±2.5 x-scale sets facing; the sprite size is 2.5 by 2.6.
		transform.localScale = new Vector3 (-2.5f, 2.6f, 1);
	}
	IEnumerator TurnRight(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (2.5f, 2.6f, 1);
	}

	void Animm(){
		myanim.SetBool("ground", ground);
		
		myanim.SetBool("att", att);
		
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil2", sk2);
		myanim.SetBool("skil3", sk3);
		
		myanim.SetBool("hurt", hurt);
		
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	void Movve(){
		// roll is 1..149, with the same move, stop, skill and jump odds as KisamPla.
		int roll = Random.Range(1, 150);
		if(!hurt && !att){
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
			// The velocity is not zeroed here, since Skill1Effect dashes.
			if(roll == 20 && t1 >= max1){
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
	/// sk3 blocks both jump paths.
	/// </summary>
	public void Jumpp()
	{
		if(ground && !sk3)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if(!doubleJump && !sk3)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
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
	/// The cooldown resets either way. Outside sk3 it sets sk1 for 2.5 s and dashes after 0.3 s;
	/// during sk3 it only spawns skil1.
	/// </summary>
	public void Skill1()
	{
		if(ground && !hurt){
			t1 = 0;

			if(!sk3){
				sk1 = true;
				StartCoroutine(Skill1Effect());
			}
			else{
				Instantiate(skil1, cek1.transform.position, Quaternion.identity);			
			}
		}
	}
	/// <summary>
	/// Facing is read after the delay, so a turn during the wait reverses the dash.
	/// </summary>
	IEnumerator Skill1Effect(){
		yield return new WaitForSeconds (0.3f);
		if(transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed, mybody.velocity.y);
		}
	}
	public void Skill2()
	{
		if(ground && !hurt){
			t2 = 0;

			sk2 = true;
		}

	}
	/// <summary>
	/// Needs only ground; the slow, weak-jump, guarded state comes from Update's sk3 branch.
	/// </summary>
	public void Skill3()
	{
		if(ground){
			
			sk3 = true;
			t3 = 0;

		}
	}

	// Mau
	
	void OnTriggerEnter2D(Collider2D col){
		// During sk3 a danh hit skips the sound, hurt and die, but knockback still applies at the
		// fixed speeds 10 and 5; since jumpHigh is 0 then, the launch is horizontal only.
		if(col.tag == "danh"){
			if(!sk3){
				GetComponent<AudioSource>().Play();
				hurt = true;
				hurt1 = true;
			}

			int roll = Random.Range(1, 9);
			if(roll == 1){
				if(!sk3){
					die = true;
				}

				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(10, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-10, jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(5, 0);
				}
				else{
					mybody.velocity = new Vector2(-5, 0);
				}
			}
		}
		if(col.tag == "cau"){
			if(!sk3){
				hurt = true;
				hurt2 = true;
			}
			int roll = Random.Range(1, 9);
			if(roll == 1){
				if(!sk3){
					die = true;
				}
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(10, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-10, jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(5, 0);
				}
				else{
					mybody.velocity = new Vector2(-5, 0);
				}
			}
		}
		if(col.tag == "box"){
			if(!sk3){
				hurt = true;
				hurt2 = true;
				die = true;
			}
		}
		// bay applies hurt, die and the launch even during sk3.
		if(col.tag == "bay"){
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
		if(col.tag == "box"){
			if(!sk3){
				hurt = true;
				hurt2 = true;
				die = true;
			}
		}
	}
	
	/// <summary>
	/// During sk3, collisions with cau do nothing at all, knockback included, unlike the trigger
	/// case.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag == "cau"){
			if(!sk3){
				hurt = true;
				hurt2 = true;

				int roll = Random.Range(1, 9);
				if(roll == 1){
					die = true;
					if(transform.position.x > col.transform.position.x){
						mybody.velocity = new Vector2(10, jumpHigh);
					}
					else{
						mybody.velocity = new Vector2(-10, jumpHigh);
					}
				}
				else{
					if(transform.position.x > col.transform.position.x){
						mybody.velocity = new Vector2(5, 0);
					}
					else{
						mybody.velocity = new Vector2(-5, 0);
					}
				}
			}		
		}
	}
}
