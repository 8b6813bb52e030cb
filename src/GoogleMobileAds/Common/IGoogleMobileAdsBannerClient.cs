/*
 * Internal contract for a platform banner ad: create the view with an ad unit id, size and anchor
 * position, then load an AdRequest, show or hide it, and destroy it.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        //
        // Сводка:
        //     Creates the banner view client.
        //
        // Параметры:
        //   adUnitId:
        //     The ad unit id used by the banner view client.
        //
        //   adSize:
        //     The ad size used by the banner view client.
        //
        //   position:
        //     Screen position where the banner view client will be anchored.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
