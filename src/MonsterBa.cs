/*
 * Finds the object named ten, mirrors itself unless that object's x scale is positive, and spawns
 * dan at bann after delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterBa : MonoBehaviour
{
    public float delay;
    public GameObject dan;
    public Transform bann;
    public GameObject Chu;
    public string ten;
    // Start is called before the first frame update
    void Start()
    {
        Chu = GameObject.Find(ten);
        if (Chu.transform.localScale.x > 0)
        {

        }
        else
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, 1f);
        }

        StartCoroutine(Ban(delay));
    }

    // Update is called once per frame
    void Update()
    {
        // Removal comes 2 s after the first frame, so a delay above 2 s never fires.
        Destroy(gameObject, 2f);
    }
    IEnumerator Ban(float de)
    {
        yield return new WaitForSeconds(de);
        Instantiate(dan, bann.transform.position, Quaternion.identity);
    }
}
