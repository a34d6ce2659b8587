/*
 * Moves a projectile horizontally toward a target found by tag. n = 1 targets the object tagged
 * ene, n = 2 the one tagged pla, and any other value keeps the inspector's oper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cocDanh : MonoBehaviour
{
    public GameObject oper;
    public float speed;
    public int n; //biến xác định bay đội oper
    // Start is called before the first frame update
    void Start()
    {
        if (n == 1)
        {
            oper = GameObject.FindGameObjectWithTag("ene");
        }
        if (n == 2)
        {
            oper = GameObject.FindGameObjectWithTag("pla");
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Each frame starts a coroutine that turns the projectile toward oper 0.5 s later, and x
        // velocity follows the sign of localScale.x, so it overshoots briefly before reversing.
        if (transform.position.x > oper.transform.position.x)
        {
            StartCoroutine(TurnLeft());
        }
        else
        {
            StartCoroutine(TurnRight());
        }

        //bay qua//
        if (transform.localScale.x > 0) { GetComponent<Rigidbody2D>().velocity = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y); }
        else { GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, GetComponent<Rigidbody2D>().velocity.y); }

        // Schedules removal of this object 6 s after the first frame.
        Destroy(gameObject, 6);
    }

    IEnumerator TurnLeft()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-1.7f, 1.7f, 1);
    }
    IEnumerator TurnRight()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(1.7f, 1.7f, 1);
    }
}
