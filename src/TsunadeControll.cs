/*
 * Binds on-screen controls to the scene's Tsunadde by forwarding each button method to it. Every
 * frame, Update hides Chan while time is paused and shows b1, b2 or b3 while the matching counter
 * t1 to t3 has reached max1 to max3.
 */
using UnityEngine;
using UnityEngine.UI;

public class TsunadeControll : MonoBehaviour {
	public Tsunadde player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	void Start () {
		// Takes the first Tsunadde found. If none exists, player stays null and Update throws on
		// its first read.
		player = FindObjectOfType<Tsunadde>();
	}
	
	void Update () {
		if (Time.timeScale == 0){
			Chan.SetActive(false);
		} else { Chan.SetActive(true);}
		if (player.t1 >= player.max1){
			b1.SetActive(true);
		} else {b1.SetActive(false);}
		if (player.t2 >= player.max2){
			b2.SetActive(true);
		} else {b2.SetActive(false);}
		if (player.t3 >= player.max3){
			b3.SetActive(true);
		} else {b3.SetActive(false);}
	}
	public void cLeft(){
		player.MoveL();
	}
	public void cRight(){
		player.MoveR();
	}
	public void cThoi(){
		player.Move0();
	}
	public void dJumpp(){
		player.Jumpp();
	}
	public void eAttackkkk(){
		player.Attackk();
	}
	public void fSkill1(){
		player.Skill1();
	}
	public void gSkill2(){
		player.Skill2();
	}
	public void hSkill3(){
		player.Skill3();
	}
}
