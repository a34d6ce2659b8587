/*
 * Reads saved progress from the tiep key, defaulting to 1 when it is absent, and activates that
 * many buttons from the start of but. Len is static, and l copies it every frame.
 */
using UnityEngine;


public class TienLennn : MonoBehaviour
{
    public static int Len;
    public GameObject[] but;
    public float l;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("tiep"))
        {
            Len = PlayerPrefs.GetInt("tiep");
        }
        else
        {
            Len = 1;
        }
        // For tiep = 3 this turns on but[0], but[1] and but[2], so but needs at least Len entries.
        for (int i = 0; i < Len; i++)
        {
            but[i].SetActive(true);
        }

    }
    void Update()
    {
        l = Len;

    }

}
