/*
 * Spawns one fighter and an enemy group for the chosen level. It reads the fighter choice from
 * pla1 and the level from sprit, then spawns pla[k - 1] at cekk. Next it runs the AdvN method
 * matching the level, which spawns two or three entries of ene at check. After 2.5 seconds it
 * spawns contr[k - 1] at this object's position. Both keys are 1-based: a sprit value from 1 to 11
 * picks a group, and any other value spawns no enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SelecImp : MonoBehaviour
{
    /// <summary>
    /// pla and contr are indexed by the same fighter choice, so they must stay in matching order.
    /// ene is indexed by fixed positions in the AdvN methods, up to 19.
    /// </summary>
    public GameObject[] pla;
    public GameObject[] contr;
    public GameObject[] ene;
    /// <summary>
    /// k and n are overwritten in Start from PlayerPrefs, so values set in the Inspector are not
    /// kept.
    /// </summary>
    public int k;
    public int n;
    /// <summary>
    /// check is the enemy spawn point and cekk the fighter spawn point. Only their x and y are
    /// used.
    /// </summary>
    public Transform check;
    public Transform cekk;

    // Start is called before the first frame update
    void Start()
    {
        k = PlayerPrefs.GetInt("pla1");
        n = PlayerPrefs.GetInt("sprit");
        // z comes from the prefab asset, so the spawn point sets only the x and y position and
        // each prefab keeps its own depth. For example, with pla1 = 4, pla[3] is spawned.
        Instantiate(pla[k - 1], new Vector3(cekk.transform.position.x, cekk.transform.position.y, pla[k - 1].transform.position.z), Quaternion.identity);
      
        // n picks the enemy group. For example, sprit = 3 runs Adv3, which spawns ene[13] and then
        // ene[7].
        switch (n)
        {
            case 1:
                Adv1();
                break;
            case 2:
                Adv2();
                break;
            case 3:
                Adv3();
                break;
            case 4:
                Adv4();
                break;
            case 5:
                Adv5();
                break;
            case 6:
                Adv6();
                break;
            case 7:
                Adv7();
                break;
            case 8:
                Adv8();
                break;
            case 9:
                Adv9();
                break;
            case 10:
                Adv10();
                break;
            case 11:
                Adv11();
                break;
        }
        // The coroutine starts after the fighter and enemies are spawned, so the delayed
        // controller spawn always comes last.
        StartCoroutine(Chienn());
    }
    IEnumerator Chienn()
    {
        yield return new WaitForSeconds(2.5f);
        // This spawn uses this object's full position, z included, unlike the other spawns, which
        // take z from the prefab.
        Instantiate(contr[k - 1], transform.position, Quaternion.identity);

    }
    public void Adv1()
    {
        // Each group spawns its enemies at the same x and y of check, in the listed order. Adv1,
        // Adv4, Adv5 and Adv6 all begin with ene[2].
        Instantiate(ene[2], new Vector3(check.transform.position.x, check.transform.position.y, ene[2].transform.position.z), Quaternion.identity);
        Instantiate(ene[0], new Vector3(check.transform.position.x, check.transform.position.y, ene[0].transform.position.z), Quaternion.identity);
    }
    public void Adv2()
    {
        Instantiate(ene[12], new Vector3(check.transform.position.x, check.transform.position.y, ene[12].transform.position.z), Quaternion.identity);
        Instantiate(ene[11], new Vector3(check.transform.position.x, check.transform.position.y, ene[11].transform.position.z), Quaternion.identity);
    }
    public void Adv3()
    {
        Instantiate(ene[13], new Vector3(check.transform.position.x, check.transform.position.y, ene[13].transform.position.z), Quaternion.identity);
        Instantiate(ene[7], new Vector3(check.transform.position.x, check.transform.position.y, ene[7].transform.position.z), Quaternion.identity);
    }
    public void Adv4()
    {
        Instantiate(ene[2], new Vector3(check.transform.position.x, check.transform.position.y, ene[2].transform.position.z), Quaternion.identity);
        Instantiate(ene[9], new Vector3(check.transform.position.x, check.transform.position.y, ene[9].transform.position.z), Quaternion.identity);
    }
    public void Adv5()
    {
        Instantiate(ene[2], new Vector3(check.transform.position.x, check.transform.position.y, ene[2].transform.position.z), Quaternion.identity);
        Instantiate(ene[5], new Vector3(check.transform.position.x, check.transform.position.y, ene[5].transform.position.z), Quaternion.identity);
    }
    public void Adv6()
    {
        Instantiate(ene[2], new Vector3(check.transform.position.x, check.transform.position.y, ene[2].transform.position.z), Quaternion.identity);
        Instantiate(ene[3], new Vector3(check.transform.position.x, check.transform.position.y, ene[3].transform.position.z), Quaternion.identity);
    }
    public void Adv7()
    {
        Instantiate(ene[9], new Vector3(check.transform.position.x, check.transform.position.y, ene[9].transform.position.z), Quaternion.identity);
        Instantiate(ene[10], new Vector3(check.transform.position.x, check.transform.position.y, ene[10].transform.position.z), Quaternion.identity);
    }
    public void Adv8()
    {
        Instantiate(ene[6], new Vector3(check.transform.position.x, check.transform.position.y, ene[6].transform.position.z), Quaternion.identity);
        Instantiate(ene[14], new Vector3(check.transform.position.x, check.transform.position.y, ene[14].transform.position.z), Quaternion.identity);
    }
    public void Adv9()
    {
        Instantiate(ene[6], new Vector3(check.transform.position.x, check.transform.position.y, ene[6].transform.position.z), Quaternion.identity);
        Instantiate(ene[8], new Vector3(check.transform.position.x, check.transform.position.y, ene[8].transform.position.z), Quaternion.identity);
    }
    public void Adv10()
    {
        // Indices 15 to 19 appear only in the last two groups, so ene needs at least 20 entries
        // for level 11 to spawn.
        Instantiate(ene[15], new Vector3(check.transform.position.x, check.transform.position.y, ene[15].transform.position.z), Quaternion.identity);
        Instantiate(ene[16], new Vector3(check.transform.position.x, check.transform.position.y, ene[16].transform.position.z), Quaternion.identity);
    }
    public void Adv11()
    {
        Instantiate(ene[17], new Vector3(check.transform.position.x, check.transform.position.y, ene[17].transform.position.z), Quaternion.identity);
        Instantiate(ene[18], new Vector3(check.transform.position.x, check.transform.position.y, ene[18].transform.position.z), Quaternion.identity);
        // Level 11 is the only group with three enemies.
        Instantiate(ene[19], new Vector3(check.transform.position.x, check.transform.position.y, ene[19].transform.position.z), Quaternion.identity);
    }
}
