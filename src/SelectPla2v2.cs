/*
 * Spawns two player-side and two enemy-side prefabs from 1-based choices saved in PlayerPrefs.
 * After a further 2.5 seconds it spawns the controller prefab for the first player choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SelectPla2v2 : MonoBehaviour
{
    public GameObject[] pla;
    public GameObject[] pla2;
    public GameObject[] ene;
    public GameObject[] ene2;
    public GameObject[] contr;
    public int k;
    public int k2;
    public int n;
    public int n2;
    public Transform plaa;
    public Transform enee;
    // Start is called before the first frame update
    void Start()
    {
        // Each key holds a 1-based index, as the choice scripts store 1 to 26. For example, pla1 =
        // 5 gives k = 5 and spawns pla[4]. Likewise pla11 selects from pla2, pla2 from ene, and
        // pla22 from ene2.
        k = PlayerPrefs.GetInt("pla1");
        k2 = PlayerPrefs.GetInt("pla11");
        n = PlayerPrefs.GetInt("pla2");
        n2 = PlayerPrefs.GetInt("pla22");
        

        StartCoroutine(Chienn());
    }
    IEnumerator Chienn()
    {
        yield return new WaitForSeconds(0.25f);
        // x and y come from the spawn point and z from the prefab. Both player prefabs therefore
        // share a position but keep their own depth.
        Instantiate(pla[k - 1], new Vector3(plaa.transform.position.x, plaa.transform.position.y, pla[k - 1].transform.position.z), Quaternion.identity);
        Instantiate(pla2[k2 - 1], new Vector3(plaa.transform.position.x, plaa.transform.position.y, pla2[k2 - 1].transform.position.z), Quaternion.identity);
        Instantiate(ene[n - 1], new Vector3(enee.transform.position.x, enee.transform.position.y, ene[n - 1].transform.position.z), Quaternion.identity);
        Instantiate(ene2[n2 - 1], new Vector3(enee.transform.position.x, enee.transform.position.y, ene2[n2 - 1].transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(2.5f);
        // contr is indexed by k, the same choice as pla, so the two arrays must be in matching
        // order.
        Instantiate(contr[k - 1], transform.position, Quaternion.identity);

    }


}
