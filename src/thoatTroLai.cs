/*
 * Exit button that calls Show on the QCfull found in Start.
 */
using UnityEngine;

public class thoatTroLai : MonoBehaviour
{
    public QCfull adddd;
    void Start()
    {
        adddd = FindObjectOfType<QCfull>();
    }

    public void Thoat ()
    {
        adddd.Show();
        
    }
}
