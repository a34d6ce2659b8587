/*
 * Spawns the no prefab at this object's position cho seconds after Start, then destroys this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bomo : MonoBehaviour
{
    public GameObject no;
    public float cho;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Noo());
    }

    IEnumerator Noo()
    {
        yield return new WaitForSeconds(cho);

        Instantiate(no, transform.position, Quaternion.identity);


        Destroy(gameObject);
    }
}
