/*
 * Links on-screen controls to the Danzoz found at Start, with each public handler forwarding a
 * button press to one Danzoz action. Every frame it hides Chan while the game is paused at
 * timeScale 0, and shows b1–b3 only while the matching Danzoz skill timer has reached its limit.
 */
using UnityEngine;

public class DanzooControll : MonoBehaviour
{

    public Danzoz player;

    public GameObject b1, b2, b3;
    public GameObject Chan;

    void Start()
    {
        player = FindObjectOfType<Danzoz>();
    }
    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Equality counts as ready, so a button appears on the first frame tn reaches maxn.
        if(player.t1 >= player.max1)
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
}
