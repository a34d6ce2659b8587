/*
 * Moves a spawned object sideways in the facing direction of the object named by ten. At spawn it
 * mirrors its own scale if that object faces left.
 */
using UnityEngine;

public class creepDuoi : MonoBehaviour
{
    public GameObject Chu;
    public string ten;
    public float speed;
    public float de;
    // Start is called before the first frame update
    void Start()
    {
        Chu = GameObject.Find(ten);


        if (Chu.transform.localScale.x < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The direction is read from Chu every frame, so the object reverses if Chu turns.
        if (Chu.transform.localScale.x > 0)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, GetComponent<Rigidbody2D>().velocity.y);
        }


        // The request repeats every frame, but the one made on the first frame falls due first,
        // about three seconds in.
        Destroy(gameObject, 3);
    }
}
