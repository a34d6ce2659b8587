/*
 * Connects on-screen UI to the Diedara player. Each frame it hides Chan while time is paused, and
 * shows b1, b2 and b3 only when the player's t1, t2 or t3 has reached max1, max2 or max3. Its
 * public methods are button callbacks that forward to the player's actions.
 */
using UnityEngine.UI;
using UnityEngine;

public class DiedaControll : MonoBehaviour
{
    public Diedara player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    void Start()
    {
        // The player is looked up once here, replacing any inspector value, so a Diedara must
        // exist when Start runs.
        player = FindObjectOfType<Diedara>();
    }



    void Update()
    {
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);

        }
        else { Chan.SetActive(true); }

        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);

        }
        else { b1.SetActive(false); }

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);

        }
        else { b2.SetActive(false); }

        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);

        }
        else { b3.SetActive(false); }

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
