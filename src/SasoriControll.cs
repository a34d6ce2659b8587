/*
 * Connects UI buttons to the Sasori found in the scene, with each public method forwarding one
 * button event to the matching Sasori method. Each frame it shows b1, b2 and b3 only while t1, t2
 * and t3 have reached max1, max2 and max3, and hides Chan while Time.timeScale is 0.
 */
using UnityEngine;


public class SasoriControll : MonoBehaviour
{
    public Sasori player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;

    void Start()
    {
        // Replaces any inspector value with the first Sasori found.
        player = FindObjectOfType<Sasori>();
    }

    void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // e.g. with max1 = 5, b1 stays hidden for 5 seconds after Skill1 resets t1.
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
    public void eThoiAttackkkk()
    {
        player.AttackThoi();
    }
}
