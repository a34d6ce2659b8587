/*
 * Connects on-screen buttons to the zaBu found at Start. Each public method forwards one press to
 * the matching action, and Update shows skill button N only while tN has reached maxN. Update also
 * hides Chan whenever Time.timeScale is 0.
 */
using UnityEngine;

public class ZabuzaControll : MonoBehaviour
{
    public zaBu player;
    public GameObject b1, b2, b3, Chan;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the first zaBu in the scene, replacing any inspector value; Update needs it to be
        // non-null.
        player = FindObjectOfType<zaBu>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0) { Chan.SetActive(false); }
        else { Chan.SetActive(true); }
        // check kỹ năng
        if (player.t1 >= player.max1) { b1.SetActive(true); }
        else { b1.SetActive(false); }

        if (player.t2 >= player.max2) { b2.SetActive(true); }
        else { b2.SetActive(false); }

        if (player.t3 >= player.max3) { b3.SetActive(true); }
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
