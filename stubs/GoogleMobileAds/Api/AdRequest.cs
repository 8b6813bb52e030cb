// Stand-in for GoogleMobileAds.Api.AdRequest, the Google Mobile Ads plugin's ad request. The game
// only builds an empty one: new AdRequest.Builder().Build().

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
