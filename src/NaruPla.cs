/*
 * Runs a computer-controlled 2D fighter that turns toward the object tagged "ene", walks, jumps,
 * attacks at close range and uses three timed skills chosen by random rolls. Update advances the
 * cooldown and skill timers, reads ground contact and two line casts, calls Movve and Attackk, and
 * passes its flags to the Animator through Animm. Trigger and collision callbacks set hurt, hurt1,
 * hurt2 and die, which Update then drains over hu1 and hu2 seconds while lowering Mau and calling
 * HealthPla. Movve and Attackk stop being called once HealthPla.Mau is zero or below.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class NaruPla : MonoBehaviour {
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
	public Transform cekBo;
	public GameObject skil1;
	public GameObject bom;

	public bool sk1;
	public float demSkil1;
	public bool sk2;
	public float demSkil2;
	public bool sk3;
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
		Mau=mauMax;
		demm=0f;
		t1=0f;
		t2=0f;
		t3=0f;
		// Update reads this object's position every frame to pick facing, so an object with this
		// tag must exist when Start runs.
		plaa=GameObject.FindGameObjectWithTag("ene");
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		if(demm<3f){
			demm+=Time.deltaTime;
		}
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		Animm();
		if(HealthPla.Mau<=0f){
			chet=true;
		}
		// Movve waits for demm to pass 3 seconds, and it is skipped while hurt, after chet is set
		// and while sk1 runs.
		if(hurt==false&&demm>3f&&chet==false&&sk1==false){
			Movve();
		}
		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
		// A coroutine starts every frame and flips localScale.x only after 0.5 seconds, so facing
		// trails the target; Movve, Attackk and Skill2Effect take their direction from that sign.
		if(transform.position.x>plaa.transform.position.x){
			StartCoroutine(TurnLeft());
		}
		else{
			StartCoroutine(TurnRight());
		}
		if (ground){
			doubleJump = false;
		}

		if(hurt==false){
			Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
			sight = Physics2D.Linecast(stat.transform.position,endd.transform.position,mas);
			Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
		}
	
		if(sightAtt==true&&hurt==false&&chet==false){
			Attackk();
		}else{
			att=false;
		}
		if (sk1==true){
			demSkil1+=Time.deltaTime;
			if(demSkil1>2f){
				demSkil1=0f;
				sk1=false;
			}
		}else{
			demSkil1=0f;
		}
		if (sk2==true){
			demSkil2+=Time.deltaTime;
			if(demSkil2>2.5f){
				demSkil2=0f;
				sk2=false;
			}
		}else{
			demSkil2=0f;
		}
		// While sk3 runs, speed and jumpHigh are forced to 3 and 0, and otherwise to 10 and 12,
		// overriding inspector values. Random.Range(1, 10) yields 1 to 9, so Giaapp plays attack
		// on about one frame in nine. sk3 ends after 10 seconds, but only on a frame where sk1 and
		// sk2 are both off.
		if (sk3==true){
			int roll = Random.Range (1, 10);
			if(roll==3 && sk1!=true && sk2!=true){
				Giaapp.GetComponent<Animator>().Play("attack");
			}
			speed=3f;
			jumpHigh=0f;
			demSkil3+=Time.deltaTime;
			if(demSkil3>10f && sk1!=true && sk2!=true){
				demSkil3=0f;
				sk3=false;
			}
		}else{
			jumpHigh=12f;
			speed=10f;
			demSkil3=0f;
		}
		// hurt1 drains Mau at 1 per second and hurt2 at 2 per second, and both can run at once;
		// when one expires, hurt and die stay true only if the other is still set.
		if (hurt1==true){
			Mau=Mau-Time.deltaTime;
			HealthPla.TruMau();
			ht1+=Time.deltaTime;
			if(ht1>hu1){
				die=die&&hurt2;
				ht1=0f;
				hurt=hurt2;
				hurt1=false;
			}
		}
		if (hurt2==true){
			Mau=Mau-2f*Time.deltaTime;
			HealthPla.TruNhiuMau();
			ht2+=Time.deltaTime;
			if(ht2>hu2){
				die=die&&hurt1;
				ht2=0f;
				hurt=hurt1;
				hurt2=false;
			}
		}
	}
	IEnumerator TurnLeft(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3(-2.8f, 2.9f, 1f);
	}
	IEnumerator TurnRight(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3(2.8f, 2.9f, 1f);
	}
	void Animm(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Random.Range(1, 100) yields 1 to 99: 1 to 10 walks forward, 11 to 14 stops if grounded, 80
	/// jumps, and 21 to 29, 31 to 49 and 70 try Skill1, Skill2 and Skill3 once their cooldowns are
	/// ready; other rolls keep the current velocity.
	/// </summary>
	void Movve(){
		int roll = Random.Range (1, 100);
		if(hurt==false&&att==false){
			if(roll>=1 && roll<=10){
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}if(roll>10 && roll<15 && ground==true){
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if(roll==80){
				Jumpp();
			}
			if(roll>20 &&roll<30 && t1>=max1){
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1();
			}
			if(roll>30 &&roll<50 && t2>=max2){
				Skill2();
			}
			if(roll==70 && t3>=max3){
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3();
			}
		}

	}
	/// <summary>
	/// A grounded call also sets doubleJump, so after a ground jump no air jump is left, while
	/// leaving a ledge keeps one air jump until Update sees ground again. Nothing happens while sk3
	/// is active.
	/// </summary>
	public void Jumpp(){
		if (ground==true && sk3==false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (doubleJump==false && sk3==false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;
		}
	}
	public void Attackk(){
		att=true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Without sk3, sk1 starts and skil1 spawns at cek1 after 0.8 seconds; with sk3, Giaapp plays
	/// Boom and bom spawns at cekBo after 0.2 seconds, and sk1 is not set.
	/// </summary>
	public void Skill1(){
		if(ground==true && hurt==false && sk2==false && sk3==false) {
			t1=0f;
			sk1=true;
			StartCoroutine(Skill1Effect());
		}
		if(sk3==true){
			t1=0f;
			Giaapp.GetComponent<Animator>().Play("Boom");
			StartCoroutine(BanBoom());
		}
	}
	IEnumerator BanBoom(){
		yield return new WaitForSeconds (0.2f);
		Instantiate (bom, cekBo.transform.position, Quaternion.identity);
	}
	IEnumerator Skill1Effect(){
		yield return new WaitForSeconds (0.8f);
		Instantiate (skil1, cek1.transform.position, Quaternion.identity);
	}
	public void Skill2(){
		if (ground == true && hurt==false) {
			t2=0f;
			if (sk3==false) {
				sk2=true;
				StartCoroutine(Skill2Effect());
			}
			if(sk3==true){
				sk2=true;
				Giaapp.GetComponent<Animator>().Play("Rasen");
			}
		}
	}
	IEnumerator Skill2Effect(){
		yield return new WaitForSeconds (0.3f);
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
		}
	}
	public void Skill3(){
		if (ground == true && sk2 == false && sk1 == false) {
			t3=0f;
			sk3=true;
		}
	}
	/// <summary>
	/// Random.Range(1, 9) yields 1 to 8, so one hit in eight throws the fighter away from the
	/// collider at 10 across and jumpHigh up, and the rest push it 5 away. This knockback happens
	/// even during sk3, when hurt and die are not set.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
			if(sk3==false){
				GetComponent<AudioSource>().Play();
				hurt=true;
				hurt1=true;
			}
			int roll = Random.Range (1, 9);
			if(roll==1){
				if(sk3==false){
					die=true;
				}
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(10,jumpHigh);
				}else{
					mybody.velocity = new Vector2(-10,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(5,0);
				}else{
					mybody.velocity = new Vector2(-5,0);
				}
			}
		}
		if(col.tag=="cau1"){
			if(sk3==false){
				hurt=true;
				hurt2=true;
			}
			int roll = Random.Range (1, 9);
			if(roll==1){
				if(sk3==false){
					die=true;
				}
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(10,jumpHigh);
				}else{
					mybody.velocity = new Vector2(-10,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(5,0);
				}else{
					mybody.velocity = new Vector2(-5,0);
				}
			}
		}
		if(col.tag=="box1" && sk3==false){
			hurt=true;
			hurt2=true;
			die=true;

		}
		if(col.tag=="bay1"){
			hurt=true;
			hurt1=true;
			die=true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2(10,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-10,jumpHigh);
			}
		}
	}
	void OnTriggerStay2D(Collider2D col){
		if(col.tag=="box1" && sk3==false){
			hurt=true;
			hurt2=true;
			die=true;
		}
		
	}
	/// <summary>
	/// Unlike the cau1 trigger, this collision is ignored entirely during sk3.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag=="cau1" && sk3==false){
			hurt=true;
			hurt2=true;
			int roll = Random.Range (1, 9);
			if(roll==1){
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(10,jumpHigh);
				}else{
					mybody.velocity = new Vector2(-10,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(5,0);
				}else{
					mybody.velocity = new Vector2(-5,0);
				}
			}
		}
	}

}
