/*
 * Links on-screen controls to the Orochim character found at start. Each frame it hides Chan when
 * the time scale is zero. It toggles b1, b2 and b3 on only while t1, t2 and t3 have reached max1,
 * max2 and max3. Each public method forwards one call to the character's movement, jump, attack or
 * skill methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrochimaControll : MonoBehaviour
{
    public Orochim player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;


    // Start is called before the first frame update
    void Start()
    {
        // Replaces the inspector reference with the first Orochim found, and every method below
        // goes through it.
        player = FindObjectOfType<Orochim>();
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
        // For example, max1 = 5 keeps b1 off until t1 reaches 5.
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
