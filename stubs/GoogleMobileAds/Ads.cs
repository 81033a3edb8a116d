// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad network is reached. A load makes the ad
// ready; showing and hiding print what would be on screen.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad types that only print; an interstitial is ready from LoadAd until Show.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Console.WriteLine("[ads] banner requested (" + adUnitId + ")");

        public void Show() => Console.WriteLine("[ads] banner shown");

        public void Hide() => Console.WriteLine("[ads] banner hidden");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            // Ready at once here, unlike the real SDK, which loads over the network.
            loaded = true;
            Console.WriteLine("[ads] interstitial loaded (" + adUnitId + ")");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("[ads] interstitial shown");
        }
    }
}
