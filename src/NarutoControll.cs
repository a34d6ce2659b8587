/*
 * Links on-screen controls to the Narutoo found at start. Update shows Chan only while
 * Time.timeScale is nonzero and shows b1, b2 and b3 only while the matching skill cooldown is
 * ready, and each public method forwards one button press to the matching method on player.
 */
using UnityEngine;

public class NarutoControll : MonoBehaviour {
	public Narutoo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	// Use this for initialization
	void Start () {
		player = FindObjectOfType<Narutoo>();
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale==0f){
			Chan.SetActive(false);
		}else{
			Chan.SetActive(true);
		}
		// For example, b1 appears once player.t1 reaches player.max1 and hides again when the
		// skill resets t1.
		if(player.t1>=player.max1){
			b1.SetActive(true);
		}else{
			b1.SetActive(false);
		}
		if(player.t2>=player.max2){
			b2.SetActive(true);
		}else{
			b2.SetActive(false);
		}
		if(player.t3>=player.max3){
			b3.SetActive(true);
		}else{
			b3.SetActive(false);
		}
	}

	//Di chuyển
	public void cLeft(){
		player.MoveL();
	}
	public void cRight(){
		player.MoveR();
	}
	public void cThoi(){
		player.Move0();
	}

	//Nhảy
	public void dJumpp(){
		player.Jumpp();
	}

	//Đánh
	public void eAttackkkk(){
		player.Attackk();
	}

	//Skill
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
