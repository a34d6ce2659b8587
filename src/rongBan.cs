using UnityEngine;

public class rongBan : MonoBehaviour
{
    public float delay;
    public GameObject dan;
    public Transform bann;
    // Start is called before the first frame update
    void Start()
    {
        // Fires every 0.1 s after delay seconds. The activeSelf check skips spawning while the
        // object is inactive.
        InvokeRepeating("Ban", delay, 0.1f);
    }

    void Ban()
    {
        if (gameObject.activeSelf)
        {
            Instantiate(dan, bann.transform.position, Quaternion.identity);
        }
    }
}
