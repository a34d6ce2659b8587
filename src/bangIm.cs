/*
 * A level picker. Each AdvN handler stores N under the sprit key and loads the scene named ten,
 * while Vee loads the scene named Tro without storing anything. Start writes 0 first, so sprit
 * stays 0 until a level is picked on this screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class bangIm : MonoBehaviour
{
    public int N1;
    public string ten;
    public string Tro;
    // Start is called before the first frame update
    void Start()
    {
        N1 = 0;
        PlayerPrefs.SetInt("sprit", N1);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Vee()
    {
        SceneManager.LoadScene(Tro);
    }
    

    /// <summary>
    /// After the load, sprit selects the level. For example, Adv3 stores 3, which makes SelecImp
    /// run its Adv3 enemy group and makes chonBoss show anh[2].
    /// </summary>
    public void Adv1()
    {
        N1 = 1;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv2()
    {
        N1 = 2;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv3()
    {
        N1 = 3;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv4()
    {
        N1 = 4;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv5()
    {
        N1 = 5;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv6()
    {
        N1 = 6;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv7()
    {
        N1 = 7;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv8()
    {
        N1 = 8;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv9()
    {
        N1 = 9;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv10()
    {
        N1 = 10;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
    public void Adv11()
    {
        N1 = 11;
        PlayerPrefs.SetInt("sprit", N1);
        // 11 is the highest value stored, matching the last case SelecImp handles.
        SceneManager.LoadScene(ten);
    }
}
