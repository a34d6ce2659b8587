/*
 * Connects on-screen controls to the Hidan1 found in Start. Each Update hides Chan while
 * Time.timeScale is 0 and shows b1, b2 and b3 only while the matching skill timer has reached its
 * max. The public methods forward straight to Hidan1.
 */
using UnityEngine;

public class Hidancontroll : MonoBehaviour
{
    public Hidan1 player;
    public GameObject b1, b2, b3, Chan;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Hidan1>();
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
    /// cLeft and cRight only set flags, so cThoi must be called to stop, because Hidan1 keeps
    /// applying speed while R or L holds.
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
