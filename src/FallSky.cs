using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Falling object that spawns an explosion at its current position 1.5 s after it appears, then
/// removes itself.
/// </summary>
public class FallSky : MonoBehaviour
{
    public GameObject expo;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Noo());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator Noo()
    {
        yield return new WaitForSeconds(1.5f);
        Instantiate(expo, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
