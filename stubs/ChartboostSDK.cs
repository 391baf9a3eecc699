// Stand-in for the Chartboost ad SDK: an interstitial is cached, can be asked for, and is used up when
// shown, which prints a line in place of the ad.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
                Console.WriteLine("[ads] Chartboost interstitial");
        }
    }
}
