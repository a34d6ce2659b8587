/*
 * Connects on-screen controls to the Kisam found in Start. Update hides Chan while Time.timeScale
 * is zero and shows b1, b2 and b3 only while the matching t reaches its max. The public methods
 * pass button presses straight to Kisam with no checks of their own.
 */
using UnityEngine;

public class KisameControll : MonoBehaviour {

	public Kisam player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;

	public GameObject Chan;


	// Use this for initialization
	void Start () {
		// Takes the first Kisam in the scene; Update dereferences it, so one must exist.
		player = FindObjectOfType<Kisam>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0){
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}

		if(player.t1 >= player.max1){
			b1.SetActive(true);
		}
		else{
			b1.SetActive(false);
		}

		if(player.t2 >= player.max2){
			b2.SetActive(true);
		}
		else{
			b2.SetActive(false);
		}
		if(player.t3 >= player.max3){
			b3.SetActive(true);
		}
		else{
			b3.SetActive(false);
		}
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
