/*
 * Fires volleys of dan. Starting delay seconds after Start and then every 0.7 s, Ban spawns one
 * copy at each of the first seven bann points with no rotation.
 */
using UnityEngine;

public class RanBan : MonoBehaviour
{
    public float delay;
    public GameObject dan;
    public Transform[] bann;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Ban", delay, 0.7f);
    }
    void Ban()
    {


        if (gameObject.activeSelf)
        {
            // bann needs at least seven entries; any entries beyond the seventh are unused.
            Instantiate(dan, bann[0].transform.position, Quaternion.identity);
            Instantiate(dan, bann[1].transform.position, Quaternion.identity);
            Instantiate(dan, bann[2].transform.position, Quaternion.identity);
            Instantiate(dan, bann[3].transform.position, Quaternion.identity);
            Instantiate(dan, bann[4].transform.position, Quaternion.identity);
            Instantiate(dan, bann[5].transform.position, Quaternion.identity);
            Instantiate(dan, bann[6].transform.position, Quaternion.identity);
        }
    }
}
