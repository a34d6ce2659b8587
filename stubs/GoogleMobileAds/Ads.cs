// Stand-in for the ad network's SDK (GoogleMobileAds.Api): nothing is fetched or shown on a
// screen. LoadAd marks an ad loaded; Show and Hide mark it shown or hidden.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public readonly string adUnitId;
        public readonly AdPosition position;
        public bool loaded, shown;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
        /// <summary>A banner shows as soon as it loads.</summary>
        public void LoadAd(AdRequest request) { loaded = true; shown = true; }
        public void Show() => shown = true;
        public void Hide() => shown = false;
    }

    public class InterstitialAd
    {
        public readonly string adUnitId;
        public bool loaded, shown;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() => shown = true;
    }
}
