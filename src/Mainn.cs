/*
 * Button handlers for a menu. Three of them load the scenes named by ten1, ten2 and ten3, which
 * are set in the Inspector. One quits the application, two open fixed web pages, and one erases
 * all saved PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mainn : MonoBehaviour
{
    public string ten1;
    public string ten2;
    public string ten3; 

    public void Adva()
    {
        SceneManager.LoadScene(ten1);
    }
    public void Fightt()
    {
        SceneManager.LoadScene(ten2);
    }
    public void Tet()
    {
        SceneManager.LoadScene(ten3);
    }
    public void Quitt()
    {
        Application.Quit();
    }
    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void Ratee()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.Shinobi");
    }
    /// <summary>
    /// This clears every PlayerPrefs key, including the choice and progress keys that the other
    /// menus write and read.
    /// </summary>
    public void Dele()
    {
        PlayerPrefs.DeleteAll();
    }
}
