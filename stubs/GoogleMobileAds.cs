// Stand-in for the ad service (GoogleMobileAds.Api). There is no network: an ad loads at once,
// and what the player would see is printed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("ad: interstitial loaded");
        }

        public bool IsLoaded() { return loaded; }

        // A shown interstitial is used up.
        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial shown");
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial destroyed");
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request) { Console.WriteLine("ad: banner shown"); }
        public void Hide() { Console.WriteLine("ad: banner hidden"); }
    }
}
