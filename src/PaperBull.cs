using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile that takes its direction from the shooter found by name in ten. It waits de seconds,
/// then launches.
/// </summary>
public class PaperBull : MonoBehaviour
{
    public GameObject Chu;
    public string ten;
    public float speed;
    public float jump;
    public float de;
    public float Goc;
    public float Goc0;
    void Start()
    {
        // GameObject.Find by name takes the first match, so shooters need unique names or
        // projectiles follow the wrong one.
        Chu = GameObject.Find(ten);
        
        if(Chu.transform.localScale.x < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,1);

            // Goc is the angle used when the shooter faces left, and Goc0 when it faces right.
            transform.eulerAngles = new Vector3(0,0,Goc);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, Goc0);
        }

        StartCoroutine(Phong());
    }

    // Update is called once per frame
    void Update()
    {

        // Destroy with a delay schedules the removal three seconds ahead. Calling it again every
        // frame keeps the first schedule.
        Destroy(gameObject, 3);
    }

   

    IEnumerator Phong()
    {
        yield return new WaitForSeconds(de);
        // The launch follows the flip set in Start, so a shooter that turns during de does not
        // change it.
        if (transform.localScale.x > 0)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed , jump );
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-speed , jump);
        }

    }

}
