/*
 * Runs an opponent on its own, using the same state machine as the player-driven class. Input
 * comes from random rolls in Movve and from linecasts, not from outside calls. After a 3 s start
 * delay, Update rolls for movement, jumps and skills each frame. It turns to face the object
 * tagged "pla" and attacks whenever the attack linecast hits. Damage, knockback, skill timing and
 * animation follow the same rules, but they use HealthEne and the tags "danh", "cau", "box" and
 * "bay".
 */
using System.Collections;
using UnityEngine;

public class PainnEn : MonoBehaviour
{
	private Rigidbody2D mybody;

	private Animator myanim;

	public GameObject khoi;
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

	public Transform cek2;
	public Transform cek31;
	public Transform cek32;
	public Transform cek33;
	public Transform sumon;

	public GameObject skil2;
	public GameObject rock;
	public GameObject Maskk;
	public GameObject Wofl;

	public bool sk1;
	public bool sk3;

	public float demSkil1;
	public float demSkil3;

	/// <summary>
	/// Counts up from 0 at Start and stops at 3. Movve runs only once demm passes 3, so the
	/// opponent stays idle for its first 3 seconds.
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

	private void Start()
	{
		Mau = mauMax;
		demm = 0f;
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		// Update reads this object's position every frame, so an object tagged "pla" must exist
		// when Start runs.
		plaa = GameObject.FindGameObjectWithTag("pla");
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	private void Update()
	{
		if (demm < 3f)
		{
			demm += Time.deltaTime;
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Animm();
		if (HealthEne.Mau <= 0f)
		{
			chet = true;
		}
		// Movve is skipped while hurt, dead, in either timed skill or inside the start delay.
		// Skill2 has no flag of its own and does not block it.
		if (!hurt && demm > 3f && !chet && !sk3 && !sk1)
		{
			Movve();
		}
		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
		// A new coroutine starts every frame. Each one sets facing 0.5 s later, so the opponent
		// turns toward the target with about half a second of lag.
		if (transform.position.x > plaa.transform.position.x)
		{
			StartCoroutine(TurnLeft());
		}
		else
		{
			StartCoroutine(TurnRight());
		}
		if (ground)
		{
			doubleJump = false;
		}
		if (!hurt)
		{
			Debug.DrawLine(stat.transform.position, endd.transform.position, Color.green);
			// The linecasts run only when not hurt. While hurt, sight and sightAtt keep their last
			// values.
			sight = Physics2D.Linecast(stat.transform.position, endd.transform.position, mas);
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// Attackk runs every frame while the short attt line hits mas. This keeps att true and
		// keeps the lunge velocity reapplied until the line stops hitting.
		if (sightAtt && !sk3 && !hurt && !chet)
		{
			Attackk();
		}
		else
		{
			att = false;
		}
		if (sk1)
		{
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 2f)
			{
				demSkil1 = 0f;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}
		if (sk3)
		{
			speed = 0f;
			jumpHigh = 0f;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 6f)
			{
				demSkil3 = 0f;
				sk3 = false;
			}
		}
		else
		{
			speed = 10f;
			jumpHigh = 12f;
			demSkil3 = 0f;
		}
		if (hurt1)
		{
			Mau -= Time.deltaTime;
			HealthEne.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = die && hurt2;
				ht1 = 0f;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		if (hurt2)
		{
			Mau -= 2f * Time.deltaTime;
			HealthEne.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2 > hu2)
			{
				die = die && hurt1;
				ht2 = 0.0f;
				hurt = hurt1;
				hurt2 = false;
			}
		}
	}

	private IEnumerator TurnLeft()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(-2.5f, 2.5f, 1f);
	}

	private IEnumerator TurnRight()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(2.5f, 2.5f, 1f);
	}

	private void Animm()
	{
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	private void Movve()
	{
		// roll is 1 to 99. Rolls 1–10 walk forward, and 11–14 stop if grounded. 80 jumps, and 70
		// starts Skill3 when t3 reaches max3. The cooldown-gated branches below handle Skill1 on
		// 21–29 and Skill2 on 31–49.
		int roll = Random.Range(1, 100);
		if (!hurt && !att)
		{
			if (roll >= 1 && roll <= 10)
			{
				if (transform.localScale.x > 0f)
				{
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			if (roll > 10 && roll < 15 && ground)
			{
				mybody.velocity = new Vector2(0f, mybody.velocity.y);
			}
			if (roll == 80)
			{
				Jumpp();
			}
			if (roll == 70 && t3 >= max3)
			{
				mybody.velocity = new Vector2(0f, mybody.velocity.y);
				Skill3();
			}
		}
		// These two branches sit outside the attack guard, so Skill1 and Skill2 can start during
		// an attack.
		if (roll > 20 && roll < 30 && t1 >= max1)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
			Skill1();
		}
		if (roll > 30 && roll < 50 && t2 >= max2)
		{
			Skill2();
		}
	}

	/// <summary>
	/// doubleJump is not checked against ground. A grounded call therefore runs both branches and
	/// sets doubleJump, which Update clears again next frame while grounded.
	/// </summary>
	public void Jumpp()
	{
		if (ground && !sk3)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump && !sk3)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void Attackk()
	{
		att = true;
		if (transform.localScale.x > 0f)
		{
			mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
		}
	}

	public void Skill1()
	{
		if (!hurt)
		{
			t1 = 0f;
			sk1 = true;
		}
	}

	public void Skill2()
	{
		if (ground && !hurt)
		{
			t2 = 0f;
			myanim.SetTrigger("skil2");
			StartCoroutine(Skill2Effect());
		}
	}

	private IEnumerator Skill2Effect()
	{
		yield return new WaitForSeconds(0.2f);
		Instantiate(skil2, cek2.transform.position, Quaternion.identity);
	}

	public void Skill3()
	{
		if (!hurt && ground)
		{
			t3 = 0f;
			sk3 = true;
			StartCoroutine(Skill3Effect());
		}
	}

	private IEnumerator Skill3Effect()
	{
		yield return new WaitForSeconds(0.1f);
		Instantiate(khoi, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		Instantiate(rock, cek31.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate(rock, cek32.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate(rock, cek33.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(1f);
		Instantiate(Maskk, sumon.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(2f);
		Instantiate(khoi, sumon.transform.position, Quaternion.identity);
		Instantiate(Wofl, sumon.transform.position, Quaternion.identity);
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh" && !sk3)
		{
			if (!sk3)
			{
				GetComponent<AudioSource>().Play();
				hurt = true;
				hurt1 = true;
			}
			// roll is 1 to 8. A roll of 1 sets die and launches the body 10 sideways and jumpHigh
			// up, away from the hitter.
			int roll = Random.Range(1, 9);
			if (roll == 1)
			{
				if (!sk3)
				{
					die = true;
				}
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(10f, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-10f, jumpHigh);
				}
			}
			else if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(5f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(-5f, 0f);
			}
		}
		if (col.tag == "cau" && !sk3)
		{
			if (!sk3)
			{
				hurt = true;
				hurt2 = true;
			}
			int roll = Random.Range(1, 9);
			if (roll == 1)
			{
				if (!sk3)
				{
					die = true;
				}
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(10f, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-10f, jumpHigh);
				}
			}
			else if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(5f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(-5f, 0f);
			}
		}
		// "box" sets the heavy hurt2 drain and die with no knockback. OnTriggerStay2D keeps
		// reapplying them while the overlap lasts.
		if (col.tag == "box" && !sk3)
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay" && !sk3)
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(10f, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-10f, jumpHigh);
			}
		}
	}

	private void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box" && !sk3)
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		// A solid collider tagged "cau" causes the same hurt2 hit and 1-in-8 launch as the trigger
		// version. Unlike the trigger version, it plays no sound.
		if (col.gameObject.tag == "cau" && !sk3)
		{
			hurt = true;
			hurt2 = true;
			int roll = Random.Range(1, 9);
			if (roll == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(10f, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-10f, jumpHigh);
				}
			}
			else if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(5f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(-5f, 0f);
			}
		}
	}
}
