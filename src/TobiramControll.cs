/*
 * Connects the on-screen controls to the Tobiram found at Start: each public handler forwards to
 * one of its methods. Every frame it hides Chan while Time.timeScale is 0 and shows each skill
 * button b1 to b3 only when the matching timer t1 to t3 has reached max1 to max3.
 */
using UnityEngine;

public class TobiramControll : MonoBehaviour {

    public Tobiram player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
	void Start () {
        // Takes the first Tobiram in the scene. Update and every handler read it, so one must
        // exist.
        player = FindObjectOfType<Tobiram>();
	}
	
	// Update is called once per frame
	void Update () {
        if(Time.timeScale == 0){
            Chan.SetActive(false);
        }else{
            Chan.SetActive(true);
        }
            // For example, with max1 at 4, b1 appears four seconds after Skill1 last reset t1.
            if(player.t1 >= player.max1){
            b1.SetActive(true);
            }else{
                b1.SetActive(false);
            }
            if(player.t2 >= player.max2){
            b2.SetActive(true);
            }else{
                b2.SetActive(false);
            }
            if(player.t3 >= player.max3){
            b3.SetActive(true);
            }else{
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
