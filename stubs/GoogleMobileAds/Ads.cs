// Stand-in for Google Mobile Ads (GoogleMobileAds.Api). There is no network: a requested ad loads
// at once, Show, Hide and an interstitial's Destroy are logged, and an interstitial is closed right
// after it is shown. It never raises OnAdFailedToLoad (AdManager requests again at once on a failure).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public AdSize(int width, int height) { Width = width; Height = height; }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request) { Debug.Log("ads: banner " + adUnitId + " loaded"); }
        public void Show() { Debug.Log("ads: banner " + adUnitId + " shown"); }
        public void Hide() { Debug.Log("ads: banner " + adUnitId + " hidden"); }
        public void Destroy() { }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("ads: interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            loaded = false;
            Debug.Log("ads: interstitial " + adUnitId + " shown");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { Debug.Log("ads: interstitial " + adUnitId + " destroyed"); }
    }
}
