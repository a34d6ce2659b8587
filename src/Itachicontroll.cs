/*
 * Links on-screen controls to the Itachhii found at Start, with each public handler forwarding to
 * one action on it. Update shows the skill-ready objects b1 to b3 while the matching cooldown has
 * reached its maximum, and hides Chan while Time.timeScale is 0.
 */
using UnityEngine;

public class Itachicontroll : MonoBehaviour
{
    public Itachhii player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Itachhii>();
    }

    // Update is called once per frame
    void Update()
    {
        // A Time.timeScale of 0 stops scaled time, so Chan is visible only while the game runs.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        if(player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }else
        {
            b1.SetActive(false);
        }
        if(player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }else
        {
            b2.SetActive(false);
        }
        if(player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }else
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
}
