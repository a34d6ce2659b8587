// Stand-in for the ad network's SDK (GoogleMobileAds.Api): nothing is fetched or shown on a
// screen. LoadAd marks an ad loaded; Show and Hide mark it shown or hidden; Destroy drops a
// banner. Each writes a line to standard output with the ad unit id, such as "load banner <id>".
using System;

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
        public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("load banner " + adUnitId); Show(); }
        public void Show() { shown = true; Console.WriteLine("show banner " + adUnitId); }
        public void Hide() { shown = false; Console.WriteLine("hide banner " + adUnitId); }
        public void Destroy() { loaded = shown = false; Console.WriteLine("destroy banner " + adUnitId); }
    }

    public class InterstitialAd
    {
        public readonly string adUnitId;
        public bool loaded, shown;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("load interstitial " + adUnitId); }
        public bool IsLoaded() => loaded;
        public void Show() { shown = true; Console.WriteLine("show interstitial " + adUnitId); }
    }
}
