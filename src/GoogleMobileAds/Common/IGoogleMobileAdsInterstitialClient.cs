/*
 * Internal contract for a platform interstitial ad: create it with an ad unit id, load a request,
 * query IsLoaded, show it and destroy it.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        //
        // Сводка:
        //     Creates the interstitial client.
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
