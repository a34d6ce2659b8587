/*
 * Each frame, sets the Animator's "speed" parameter to the absolute horizontal velocity of the
 * nearest Rigidbody2D on this object or a parent.
 */
using UnityEngine;

public class KyuuBi : MonoBehaviour
{
    Animator myanim;
    void Start()
    {
        myanim = GetComponent<Animator>();
    }

    
    void Update()
    {
        Animm();
    }
    void Animm()
    {
        myanim.SetFloat("speed", Mathf.Abs(GetComponentInParent<Rigidbody2D>().velocity.x));
    }
}
