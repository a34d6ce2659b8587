/*
 * Bridges UI buttons to Hashi. Start finds the Hashi in the scene, and each public method forwards
 * a button event to it. Each frame Update shows b1 to b3 when t1 to t3 have reached max1 to max3,
 * and hides Chan while Time.timeScale is 0.
 */
using UnityEngine;

public class HashiControll : MonoBehaviour
{
    public Hashi player;

    public GameObject b1, b2, b3, Chan;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces any Inspector value; with no Hashi in the scene player is null and Update
        // throws.
        player = FindObjectOfType<Hashi>();
    }

    // Update is called once per frame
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

        // With >=, the button appears on the exact frame t1 reaches max1; a max1 of 0 keeps it
        // always shown.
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
