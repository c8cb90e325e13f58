// A plain stand-in for the Google Mobile Ads SDK, not the SDK itself: the types that the game's
// files name, and an interstitial that is loaded once requested and shown once, as a line on
// standard output. No network is used.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("ad: AdMob interstitial " + adUnitId);
        }
    }
}
