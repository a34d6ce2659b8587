/*
 * Runs the same computer-controlled fighter logic for the other side: it turns toward the object
 * tagged "pla", picks random moves and three timed skills, and attacks when the red line cast
 * finds something on the mas layer. Update drives the timers, ground check, facing and Animator
 * flags. The damage callbacks react to the danh, cau, box and bay tags and feed hurt1 and hurt2,
 * which lower Mau and call HealthEne until hu1 or hu2 seconds pass. Movve and Attackk stop once
 * HealthEne.Mau is zero or below.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class NarutoEne : MonoBehaviour {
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

	/// <summary>
	/// Each of these cooldown clocks grows every frame and is reset to 0 when its skill fires;
	/// Movve offers a skill only once its clock reaches max1, max2 or max3.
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
		plaa=GameObject.FindGameObjectWithTag("pla");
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
		if(HealthEne.Mau<=0f){
			chet=true;
		}
		if(hurt==false&&demm>3f&&chet==false&&sk1==false){
			Movve();
		}
		// This is refreshed after Movve runs, so Movve and Jumpp act on the previous frame's
		// ground value; an OverlapCircle of radius 0.1 at cek against las decides it.
		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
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
	
		// Close range takes priority over Movve, which leaves velocity alone while att is set; att
		// is cleared on any frame the cast misses.
		if(sightAtt==true&&hurt==false&&chet==false){
			Attackk();
		}else{
			att=false;
		}
		// sk1 ends after just over 2 seconds and sk2 after 2.5; each counter is zeroed while its
		// flag is off, so the next use starts from 0.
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
		// Each frame in sk3 pins speed to 3 and jumpHigh to 0, which removes jumps and knockback
		// lift, and the else branch restores 10 and 12. sk3 lasts at least 10 seconds and waits
		// for sk1 and sk2 to finish.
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
		// Example: with hu1 at 1 and no hurt2, Mau drops by about 1 and HealthEne.TruMau runs
		// every frame for that second, after which hurt and die are cleared; an active hurt2 keeps
		// both set.
		if (hurt1==true){
			Mau=Mau-Time.deltaTime;
			HealthEne.TruMau();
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
			HealthEne.TruNhiuMau();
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
	/// Of the 99 possible rolls, 10 walk forward, 4 stop on the ground, 1 jumps, 9 try Skill1, 19
	/// try Skill2 and 1 tries Skill3; Skill1 and Skill3 also zero horizontal speed first.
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
	public void Jumpp(){
		if (ground==true && sk3==false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (doubleJump==false && sk3==false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;
		}
	}
	/// <summary>
	/// This moves at a quarter of speed in the facing direction, for example 2.5 at speed 10.
	/// </summary>
	public void Attackk(){
		att=true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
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
	/// <summary>
	/// With sk3 active, sk2 still starts and times out after 2.5 seconds, but Giaapp plays Rasen
	/// instead of the delayed dash.
	/// </summary>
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
	/// One roll in eight from Random.Range(1, 9) throws the fighter away from the hitter at 10
	/// across and jumpHigh up; otherwise it slides 5 away with vertical speed zeroed. During sk3,
	/// danh and cau still knock back but set no hurt flags.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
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
		if(col.tag=="cau"){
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
		// box hurts only outside sk3 and gives no knockback; OnTriggerStay2D keeps setting the
		// same flags while the overlap lasts.
		if(col.tag=="box" && sk3==false){
			hurt=true;
			hurt2=true;
			die=true;
		 
		}
		// bay ignores sk3 and always hurts and throws the fighter.
		if(col.tag=="bay"){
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
		if(col.tag=="box" && sk3==false){
			hurt=true;
			hurt2=true;
			die=true;
		}
		
	}
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag=="cau" && sk3==false){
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
