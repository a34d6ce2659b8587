using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the picture for the chosen adventure.
/// </summary>
public class chonBoss : MonoBehaviour
{
    public Sprite[] anh;
    public int n;
    public Image im;
    // Start is called before the first frame update
    void Start()
    {
        n = PlayerPrefs.GetInt("sprit");
        // "sprit" must be 1 or more; the 0 written by bangIm.Start gives index -1 and throws.
        im.sprite = anh[n - 1];

    }

}
