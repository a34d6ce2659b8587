/*
 * Any object tagged "pla" entering this trigger is placed at x 0, y 0 with its z kept, in one
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class kamui2 : MonoBehaviour
{
    
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.tag == "pla")
        {
            col.gameObject.transform.position = Vector3.MoveTowards(col.gameObject.transform.position, new Vector3(0,0,col.gameObject.transform.position.z), 1000);
        }
    }
}
