// Stand-in for the Chartboost SDK (ChartboostSDK): caches one interstitial; showing prints a line,
// cached or not, and uses the cache up.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static bool cached;

        public static void cacheInterstitial(CBLocation location)
        {
            cached = true;
        }

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine(cached ? "Chartboost: cached interstitial shown" : "Chartboost: interstitial shown");
            cached = false;
        }
    }
}
