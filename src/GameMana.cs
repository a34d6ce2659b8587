using UnityEngine;


/// <summary>
/// Counts time from scene start and shows dem between 1 and 2 seconds, then stops.
/// </summary>
public class GameMana : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can read k and stat; both are reset in Start for each scene load.
    /// </summary>
    public static float k;
    public static bool stat;
    public GameObject dem;
    // Start is called before the first frame update
    private void Start()
    {
        stat = false;
        k = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        if (stat == false)
        {
            k = k + Time.deltaTime;
        }
        // The bounds are exclusive, so dem is off at exactly k == 1 or k == 2.
        if (k > 1 && k < 2)
        {
            dem.SetActive(true);
        }
        if (k > 2)
        {
            dem.SetActive(false);
            // stat = true stops the counting, so the display shows only once per scene load.
            stat = true;
            k = 0;
        }

    }
}
