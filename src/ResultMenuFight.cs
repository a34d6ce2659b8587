/*
 * Once HealthEne.Mau or HealthPla.Mau is 0 or below, this waits one second and then shows win,
 * lose or draw by comparing the two values. Two seconds later it shows thoat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ResultMenuFight : MonoBehaviour
{
    public GameObject win;
    public GameObject lose;
    public GameObject draw;
    public GameObject thoat;

    // Update is called once per frame
    void Update()
    {
        if (HealthEne.Mau <= 0 || HealthPla.Mau <= 0)
        {
            StartCoroutine(KetThuc());
        }
    }
    IEnumerator KetThuc()
    {
        // Both values are read again after the wait, so the outcome reflects their state one
        // second after the trigger.
        yield return new WaitForSeconds(1);
        if (HealthEne.Mau <= 0 && HealthPla.Mau > 0)
        {
            win.SetActive(true);
        }
        if (HealthEne.Mau > 0 && HealthPla.Mau <= 0)
        {
            lose.SetActive(true);
        }
        // A draw: both values at or below 0.
        if (HealthEne.Mau <= 0 && HealthPla.Mau <= 0)
        {
            draw.SetActive(true);
        }
        yield return new WaitForSeconds(2);
        thoat.SetActive(true);
    }
}
