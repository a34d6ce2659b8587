/*
 * Links on-screen buttons to the Minatoo found at Start. Every frame it shows each skill-ready
 * indicator b1, b2 and b3 only while the matching t1 to t3 has reached max1 to max3, and it hides
 * Chan while Time.timeScale is 0. The public handlers forward one press each to a player method.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinatoControll : MonoBehaviour
{
    public Minatoo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    void Start()
    {
        // Only the first Minatoo found is used, and Update reads it every frame, so one must exist
        // when Start runs.
        player = FindObjectOfType<Minatoo>();
    }


    void Update()
    {
        // Any time scale other than 0 shows Chan again.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }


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
    /// The handlers keep no state and add no checks of their own.
    /// </summary>
    public  void cLeft()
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
