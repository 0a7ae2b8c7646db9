// Stand-in for the AdMob SDK (GoogleMobileAds, GoogleMobileAds.Api): an interstitial loads at once and
// is used up when shown or destroyed. Showing prints a line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("AdMob: interstitial shown");
            loaded = false;
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
