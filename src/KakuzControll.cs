/*
 * Connects outside calls to the Kakuz in the scene. Start looks it up, and Update shows b1–b3 only
 * while the matching skill timer has reached its max and hides Chan while timeScale is 0. Each
 * public method forwards one call to the player.
 */
using UnityEngine;
using UnityEngine.UI;
public class KakuzControll : MonoBehaviour
{
    public Kakuz player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any player set in the inspector with the first Kakuz found.
        player = FindObjectOfType<Kakuz>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale==0)
        {
            Chan.SetActive(false);
        }else
        {
            Chan.SetActive(true);
        }
        // Skill use resets t1 to 0, so b1 hides at once; with max1 = 5 it stays hidden for 5
        // seconds.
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
}
