/*
 * Connects on-screen UI to the player. Public handlers forward button presses to Tobi, and Update
 * shows b1 to b3 only when the matching cooldown timer has reached its maximum, and hides Chan
 * while Time.timeScale is zero.
 */
using UnityEngine;

public class TobiControl : MonoBehaviour {

    public Tobi player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Use this for initialization
    void Start () {

        // Replaces any inspector value with the first Tobi found in the scene.
        player = FindObjectOfType<Tobi>();
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Example: with max1 of 5, b1 appears once t1 reaches 5 and hides again when Skill1 resets
        // t1.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
        {
            b3.SetActive(false);
        }

    }

    /// <summary>
    /// Each handler forwards to one Tobi method; cThoi releases both direction flags through Move0.
    /// </summary>
    public void cLeft()
    {
        player.MoveL();

    }
    public void cRight()
    {
        player.MoveR();

    }

    public void cThoi()
    {
        player.Move0();

    }
    public void dJumpp()
    {

        player.Jumpp();

    }

    public void eAttackkkk()
    {

        player.Attackk();

    }
    public void fSkill1()
    {
        player.Skill1();

    }
    public void gSkill2()
    {
        player.Skill2();

    }
    public void hSkill3()
    {
        player.Skill3();

    }


    
}
