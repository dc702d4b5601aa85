// Stand-in for the Google Mobile Ads interstitial (constructor and LoadAd form), as FullScreenAd describes.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId, "interstitial") { }
    }
}
