// Stand-in for the GSS ad SDK. There is no ad server here: the network handler's call fails at once,
// and each ad call prints what it is asked to show.
using System;
using UnityEngine;

namespace GssAdSdk
{
    public abstract class GSSNetworkHandlerDelegate : MonoBehaviour {
        public abstract void NetworkCallSuccess(string data);
        public abstract void NetworkCallFailure(string errorMsg);
    }

    public class NetworkHandler {
        readonly GSSNetworkHandlerDelegate handler;

        public NetworkHandler(GSSNetworkHandlerDelegate handler)
        {
            this.handler = handler;
        }

        internal void Request()
        {
            handler.NetworkCallFailure("no ad server");
        }
    }

    public static class TenlogixAds {
        public static bool tenlogixAdsSdk_initialized;

        public static void configAds(bool testMode, string packageName, string appName, string version, NetworkHandler networkHandler, int adCount)
        {
            networkHandler.Request();
        }

        public static void init(string config)
        {
            tenlogixAdsSdk_initialized = true;
            Console.WriteLine("[ads] initialised " + (config ?? "without a config"));
        }

        public static void getInterestitial(string place)
        {
            Console.WriteLine("[ads] interstitial at " + place);
        }

        public static void onApplicationQuit()
        {
            Console.WriteLine("[ads] quit");
        }
    }

    public static class MelrovikAds {
        public const int BannerTopLeftPosition = 0;

        public static void getBanner(string place, int position, bool show)
        {
            Console.WriteLine("[ads] banner at " + place);
        }

        public static void destroyBanners()
        {
            Console.WriteLine("[ads] banners gone");
        }
    }
}

// The scripts call it both with and without the SDK's namespace.
public static class AlternateAdCall {
    public static void CallInterstitialAd(string place)
    {
        Console.WriteLine("[ads] alternate interstitial at " + place);
    }
}
