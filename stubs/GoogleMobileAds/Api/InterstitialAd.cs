// Stand-in for GoogleMobileAds.Api.InterstitialAd, the Google Mobile Ads plugin's full-screen ad.
// LoadAd marks it loaded and raises AdLoaded; Show prints the ad, raises AdOpened, then AdClosed
// (the user closes it). A shown ad is used up: it is no longer loaded. Destroy releases it: not
// loaded, its handlers dropped.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("InterstitialAd " + adUnitId + " loaded");
            EventHandler<EventArgs> handler = AdLoaded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.LogError("InterstitialAd " + adUnitId + ": Show called before the ad was loaded");
                return;
            }
            loaded = false;
            Engine.Print("ad: interstitial " + adUnitId + " shown");
            EventHandler<EventArgs> opened = AdOpened;
            if (opened != null)
            {
                opened(this, EventArgs.Empty);
            }
            Engine.Print("ad: interstitial " + adUnitId + " closed");
            EventHandler<EventArgs> closed = AdClosed;
            if (closed != null)
            {
                closed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
            AdLoaded = null;
            AdOpened = null;
            AdClosed = null;
        }
    }
}
