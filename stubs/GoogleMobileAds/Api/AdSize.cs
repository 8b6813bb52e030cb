// Stand-in for GoogleMobileAds.Api.AdSize, the Google Mobile Ads plugin's banner size. The game
// shows no banner; the type is only named by the banner client interface in
// src/GoogleMobileAds/Common, so it has no members.

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
