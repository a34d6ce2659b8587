/*
 * A pause menu and sound toggle. Pausing shows pauMe and freezes time through Time.timeScale 0,
 * and resuming hides it and restores 1. Ve restores normal time before loading the scene named
 * menuCho.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Paume : MonoBehaviour
{
    public string menuCho;
    public GameObject pauMe;
    public GameObject nu1;
    public GameObject nut2;
    private void Start()
    {
        // This shows nu1 when muted and nut2 otherwise. It runs only in Start, so AudiOff and
        // AudiON change the volume without swapping these two objects.
        if (AudioListener.volume == 0)
        {
            nu1.SetActive(true);
            nut2.SetActive(false);
        }
        if (AudioListener.volume != 0)
        {
            nut2.SetActive(true);
            nu1.SetActive(false);
        }

    }
    public void Dung()
    {
        pauMe.SetActive(true);
        Time.timeScale = 0f;
    }
    public void Tieppp()
    {
        pauMe.SetActive(false);
        Time.timeScale = 1f;
    }
    public void Ve()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(menuCho);
    }
    public void AudiOff()
    {
        AudioListener.volume = 0;
    }
    public void AudiON()
    {
        AudioListener.volume = 1;
    }
}
