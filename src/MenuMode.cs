/*
 * Three button handlers, each loading the scene whose name is held in c1, c2 or ve.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuMode : MonoBehaviour
{
    public string c1;
    public string c2;
    public string ve;
   

    public void VS1()
    {
        SceneManager.LoadScene(c1);
    }
    public void VS2()
    {
        SceneManager.LoadScene(c2);
    }
    public void VEE()
    {
        SceneManager.LoadScene(ve);
    }
    
}
