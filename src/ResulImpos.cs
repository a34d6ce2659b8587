/*
 * Shows the match result. Once either static health reaches 0, Update starts KetThuc, which after
 * 1 s activates win, lose or draw, and after 2 more seconds shows thoat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResulImpos : MonoBehaviour
{
    public GameObject win;
    public GameObject lose;
    public GameObject draw;
    public GameObject thoat;
    public string vee;
    public int NN;
    
    void Update()
    {
        NN = PlayerPrefs.GetInt("sprit") + 1;
        
        // A new KetThuc starts every frame this holds, and each one re-checks the health values
        // when it wakes.
        if (HealthEne.Mau <= 0 || HealthPla.Mau <= 0)
        {
            StartCoroutine(KetThuc());
        }
    }
    IEnumerator KetThuc ()
    {
        yield return new WaitForSeconds(1f);
        if (HealthEne.Mau <= 0 && HealthPla.Mau >0)
        {
            
            win.SetActive(true);
            // A win raises TienLennn.Len to NN, the saved "sprit" value plus 1, and stores it
            // under "tiep"; it never lowers the value.
            if (TienLennn.Len < NN)
            {
                TienLennn.Len = NN;
                PlayerPrefs.SetInt("tiep", TienLennn.Len);
            }
        }

        if (HealthEne.Mau > 0 && HealthPla.Mau <= 0)
        {
            lose.SetActive(true);
        }

        // A draw: both health values at or below 0.
        if (HealthEne.Mau <= 0 && HealthPla.Mau <= 0)
        {
            draw.SetActive(true);
        }

        yield return new WaitForSeconds(2f);

        thoat.SetActive(true);
    }
}
