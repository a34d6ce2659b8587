/*
 * Links on-screen controls to the scene's rdHokage fighter. Update hides Chan while timeScale is 0
 * and shows each skill button b1 to b3 only once that skill's cooldown has elapsed. The public
 * handlers pass button presses on to the fighter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rdHokageControll : MonoBehaviour
{
    public rdHokage player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector assignment with the first rdHokage found; if none exists, player
        // is null and Update throws.
        player = FindObjectOfType<rdHokage>();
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
    /// Each handler forwards one press; the fighter's own checks decide whether anything happens.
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
