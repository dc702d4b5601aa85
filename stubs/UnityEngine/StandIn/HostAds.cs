// The host's side of the Google Mobile Ads stand-in: the ads shown, and the only way a rewarded ad grants its reward.
using System.Collections.Generic;

namespace StandIn
{
    public static partial class Host
    {
        /// Every ad shown since the last Reset, in order: kind ("banner", "interstitial", "rewarded", "appopen") and ad unit id.
        public static IReadOnlyList<(string kind, string adUnitId)> AdsShown => AdsStandIn.shown;

        /// Makes the next shown rewarded ad raise its reward event with this reward (once per call); no rewarded ad grants one otherwise.
        public static void GrantNextReward(double amount = 1, string type = "reward") => AdsStandIn.grantedRewards.Enqueue((amount, type));
    }
}
