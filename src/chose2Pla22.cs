using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Picks opponent slot "pla22", read by SelectPla2v2 as the second enemy.
/// </summary>
public class chose2Pla22 : MonoBehaviour
{
    public int N1;


    // Start is called before the first frame update
    void Start()
    {
        // Resets the choice to 0, so this slot must be chosen again before the match scene loads,
        // or the ene2 lookup throws.
        N1 = 0;
        PlayerPrefs.SetInt("pla22", N1);
    }

    /// <summary>
    /// conN stores N as a 1-based index into SelectPla2v2.ene2, which needs at least 26 entries for
    /// con26.
    /// </summary>
    public void con1()
    {
        N1 = 1;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con2()
    {
        N1 = 2;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con3()
    {
        N1 = 3;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con4()
    {
        N1 = 4;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con5()
    {
        N1 = 5;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con6()
    {
        N1 = 6;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con7()
    {
        N1 = 7;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con8()
    {
        N1 = 8;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con9()
    {
        N1 = 9;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con10()
    {
        N1 = 10;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con11()
    {
        N1 = 11;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con12()
    {
        N1 = 12;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con13()
    {
        N1 = 13;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con14()
    {
        N1 = 14;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con15()
    {
        N1 = 15;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con16()
    {
        N1 = 16;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con17()
    {
        N1 = 17;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con18()
    {
        N1 = 18;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con19()
    {
        N1 = 19;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con20()
    {
        N1 = 20;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con21()
    {
        N1 = 21;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con22()
    {
        N1 = 22;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con23()
    {
        N1 = 23;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con24()
    {
        N1 = 24;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con25()
    {
        N1 = 25;
        PlayerPrefs.SetInt("pla22", N1);
    }
    public void con26()
    {
        N1 = 26;
        PlayerPrefs.SetInt("pla22", N1);
    }
}
