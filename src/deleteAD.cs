/*
 * When it starts, destroys the scene object named "addd".
 */
using UnityEngine;

public class deleteAD : MonoBehaviour
{
    public GameObject ten;
    void Start()
    {
        ten = GameObject.Find("addd");
        Destroy(ten);
    }
}
