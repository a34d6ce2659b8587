/*
 * Drives a character from outside input calls. MoveR, MoveL, Move0, Jumpp, Attackk and Skill1–3
 * only set flags, velocity or coroutines, and Update turns those flags into movement, timers and
 * health drain on the shared HealthPla. Trigger and collision handlers set the hurt, hurt1, hurt2
 * and die flags and apply knockback. Update then counts those flags down and clears them. Animm
 * copies every flag into the Animator once per frame, before the flags are changed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Painn : MonoBehaviour
{
	private Rigidbody2D mybody;

	private Animator myanim;

	public GameObject khoi;
	/// <summary>
	/// MoveR and MoveL set these, and Move0 clears both. While either one is set, Update rewrites
	/// the horizontal velocity every frame.
	/// </summary>
	private bool R;
	private bool L;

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
	/// These count seconds since Skill1, Skill2 and Skill3 last started. Each skill resets only its
	/// own counter.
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
	/// These set how many seconds a hurt1 or hurt2 episode lasts before Update clears it.
	/// </summary>
	public float hu1;
	public float hu2;

	private float ht1;
	private float ht2;

	public bool die;
	public bool chet;

	public float Mau;
	public float mauMax;

	/// <summary>
	/// Set while the body touches a "wall"-tagged collider in the air. While set, the R and L
	/// movement in Update is skipped.
	/// </summary>
	public bool dinh;

	private void Start()
	{
		Mau = mauMax;
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		activee = true;
	}

	private void Update()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Animm();
		if (HealthPla.Mau <= 0f)
		{
			chet = true;
		}

		// Grounding is rechecked each frame with a 0.1-radius circle at cek against layer mask
		// las. This happens before the movement and double-jump reset that read it.
		ground = Physics2D.OverlapCircle(cek.transform.position, 0.1f, las);
		if (activee && !hurt && !die && !dinh && !sk3)
		{
			if (R)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
			if (L)
			{
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
		}
		if (ground)
		{
			doubleJump = false;
		}
		if (att)
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer)
			{
				attTimer = 0f;
				att = false;
			}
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
		// sk3 forces speed and jumpHigh to 0 for just over 6 s. Outside that window they are set
		// to 10 and 12 every frame, so values set in the inspector do not last.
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
		// Health drains by 1 per second, while HealthPla.TruMau runs every frame. Once ht1 passes
		// hu1, hurt stays true only if hurt2 is still running. die is cleared unless hurt2 is also
		// active.
		if (hurt1)
		{
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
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
			// The hurt2 drain runs at twice the hurt1 rate. For example, with hu2 = 1.5, Mau drops
			// by about 3 before the flag clears.
			Mau -= 2f * Time.deltaTime;
			HealthPla.TruNhiuMau();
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

	private void Animm()
	{
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	public void MoveR()
	{
		transform.localScale = new Vector3(2.5f, 2.5f, 1f);
		R = true;
	}

	public void MoveL()
	{
		transform.localScale = new Vector3(-2.5f, 2.5f, 1f);
		L = true;
	}

	public void Move0()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2(0f, mybody.velocity.y);
	}

	/// <summary>
	/// A grounded call jumps to jumpHigh. An airborne call jumps once more and sets doubleJump,
	/// which Update clears again on landing.
	/// </summary>
	public void Jumpp()
	{
		if (ground && activee)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump && activee)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void Attackk()
	{
		att = true;
		// The lunge follows the facing set by localScale. With speed 10 it moves at 2.5 units per
		// second.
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

	/// <summary>
	/// The 0.2 s wait delays the projectile at cek2 behind the "skil2" animation trigger.
	/// </summary>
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

	/// <summary>
	/// Spawns happen at about 0.1, 0.6, 0.8, 1.0, 2.0 and 4.0 s. All of them fall inside the 6 s
	/// sk3 window that Update keeps open.
	/// </summary>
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
		if (col.tag == "danh1" && !sk3)
		{
			if (!sk3)
			{
				GetComponent<AudioSource>().Play();
				hurt = true;
				hurt1 = true;
			}
			// Random.Range with int bounds excludes the upper bound, so roll is 1 to 8 and the
			// heavy knockback happens 1 time in 8.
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
				// A normal hit pushes the body 5 units per second away from the collider and
				// zeroes its vertical velocity.
				mybody.velocity = new Vector2(5f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(-5f, 0f);
			}
		}
		if (col.tag == "cau1" && !sk3)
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
		// "box1" gives no knockback. OnTriggerStay2D sets the same flags again every physics step
		// while the overlap lasts.
		if (col.tag == "box1" && !sk3)
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay1" && !sk3)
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
		if (col.tag == "box1" && !sk3)
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "cau1" && !sk3)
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

	private void OnCollisionStay2D(Collision2D col)
	{
		// dinh is only set while airborne. Touching the same wall while grounded clears it, and so
		// does leaving the wall.
		if (col.gameObject.tag == "wall" && !ground)
		{
			dinh = true;
		}
		else if (col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}

	private void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}
}
