using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

/// <summary>
/// Loads a bottom banner ad when the scene starts, and destroys it when the scene is left.
/// </summary>
public class admmobb : MonoBehaviour
{
    BannerView ban;
    
    void Start () {
        RequestBanner();
    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        // The banner is shown as soon as it loads.
        ban = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        ban.LoadAd(request);
    }
    public void an()
    {
        // ban is set only in Start, so an() before Start runs would throw.
        ban.Hide();
    }
    void OnDestroy () {
        ban.Destroy();
    }
}
