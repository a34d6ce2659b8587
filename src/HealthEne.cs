using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared health of the enemy side; every enemy-side fighter reads and drains Mau.
/// </summary>
public class HealthEne : MonoBehaviour
{
    public static float Mau;
    public float mauMax;
    public Image thanh;

    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
    }

    // Update is called once per frame
    void Update()
    {
        thanh.fillAmount = Mau / mauMax;
    }

    /// <summary>
    /// Light hit, called once a frame while it lasts: 1 per second. Mau stops at 0.
    /// </summary>
    public static void TruMau()
    {
        Mau = Mathf.Max(0, Mau - Time.deltaTime);
    }

    /// <summary>
    /// Heavy hit: 2 per second.
    /// </summary>
    public static void TruNhiuMau()
    {
        Mau = Mathf.Max(0, Mau - 2 * Time.deltaTime);
    }
}
