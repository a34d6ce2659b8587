/*
 * Links the first Gaaraa found at Start to the GameObjects Chan and b1–b3 and forwards its public
 * calls to that Gaaraa. Each frame Chan is hidden while timeScale is 0, and each b is shown only
 * once the matching timer t1–t3 reaches max1–max3.
 */
using UnityEngine;

public class GaaraControll : MonoBehaviour {
	public Gaaraa player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<Gaaraa> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// Gaaraa.Skill1 resets t1 to 0, so b1 hides as the skill fires and reappears after max1
		// seconds.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
		}
	}
	public void cLeft(){
		player.MoveL ();

	}
	public void cRight(){
		player.MoveR ();

	}
	public void cThoi(){
		player.Move0 ();

	}
	public void dJumpp(){
		player.Jumpp ();

	}
	public void eAttackkkk(){
		player.Attackk ();

	}
	public void fSkill1(){
		player.Skill1 ();

	}
	public void gSkill2(){
		player.Skill2 ();

	}
	public void hSkill3(){
		player.Skill3 ();

	}
}
