using UnityEngine;


/// <summary>
/// Counts time from scene start and shows dem between 1 and 2 seconds, then stops.
/// </summary>
public class GameMana : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can read elapsed and stopped; both are reset in Start for each scene
    /// load.
    /// </summary>
    public static float elapsed;
    public static bool stopped;
    public GameObject dem;
    // Start is called before the first frame update
    private void Start()
    {
        stopped = false;
        elapsed = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        if (stopped == false)
        {
            elapsed = elapsed + Time.deltaTime;
        }
        // The bounds are exclusive, so dem is off at exactly elapsed == 1 or elapsed == 2.
        if (elapsed > 1 && elapsed < 2)
        {
            dem.SetActive(true);
        }
        if (elapsed > 2)
        {
            dem.SetActive(false);
            // stopped = true stops the counting, so the display shows only once per scene load.
            stopped = true;
            elapsed = 0;
        }

    }
}
