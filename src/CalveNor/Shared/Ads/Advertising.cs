using GoogleMobileAds.Api;
using UnityEngine;

namespace CalveNor.Shared.Ads
{
    /// <summary>
    /// The app-open ads' impressions: counted, logged, and limited to one a session.
    /// </summary>
    internal static class Advertising
    {
        private const int MAX_APP_OPEN_AD_IMPRESSIONS = 1;

        private static int appOpenAdImpressions;

        internal static bool ExceededAppOpenAdImpression => appOpenAdImpressions >= MAX_APP_OPEN_AD_IMPRESSIONS;

        /// <summary>
        /// The fade shown behind a full-screen ad; this game has none.
        /// </summary>
        internal static void ShowFaderAd() { }

        /// <summary>
        /// Logs the paid impression of an ad unit, counting the app-open ones.
        /// </summary>
        internal static void TrackAdImpressionIfNeeded(string prefix, string adUnit, string network, AdValueEventArgs args)
        {
            if (prefix == MobileAppImpression.AppOpenAdPrefixAndroid) appOpenAdImpressions++;
            Debug.Log($"Ad impression {prefix} {adUnit} {network} {args.AdValue?.Value} {args.AdValue?.CurrencyCode}");
        }
    }
}
