/*
 * Links UI buttons to the Sakuraa that is found in the scene at Start, with each button method
 * passing one call through to it. Update hides Chan while Time.timeScale is 0, and shows b1, b2
 * and b3 once the matching t value reaches its max.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SakurControll : MonoBehaviour {
    public Sakuraa player;
    public GameObject b1, b2, b3, Chan;

    void Start() {
        player = FindObjectOfType<Sakuraa>();
    }
    void Update() {
        if (Time.timeScale == 0) {
            Chan.SetActive(false);
        }
        else {
            Chan.SetActive(true);
        }

        // Skill1 resets t1 to 0, so b1 hides right after use and returns after max1 seconds (with
        // max1 = 3, that is 3 s). The cooldown lives only in this visibility, because Skill1
        // itself does not check t1.
        if (player.t1 >= player.max1) {
            b1.SetActive(true);
        }
        else {
            b1.SetActive(false);
        }
        if (player.t2 >= player.max2) {
            b2.SetActive(true);
        }
        else {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3) {
            b3.SetActive(true);
        }
        else {
            b3.SetActive(false);
        }
    }

    public void cLeft() {
        player.MoveL();
    }

    public void cRight() {
        player.MoveR();
    }
    public void cThoi() {
        player.Move0();
    }
    public void dJumpp() {
        player.Jumpp();
    }
    public void eAttackkkk() {
        player.Attackk();
    }

    public void fSkill1() {
        player.Skill1();
    }
    public void gSkill2() {
        player.Skill2();
    }
    public void hSkill3() {
        player.Skill3();
    }
}
