/*
 * Adapts AdMobAdBase to RewardedAd. It preloads the first placement whose key contains "restore"
 * and turns the SDK's reward event into the result string passed to the base callback.
 */
using UnityEngine;

using System.Collections.Generic;

using GoogleMobileAds.Api;


namespace CalveNor.Shared.Ads.AdMob {


    class AdMobRewardedAd : AdMobAdBase<RewardedAd>, IRewardedAd {

        internal static Dictionary<string, string> adUnitsByPlacement;

        internal static bool loadingBlocked = false;


        Dictionary<string, RewardedAd> rewardedAdsByPlacement = new Dictionary<string, RewardedAd>();

        /// <summary>
        /// Set by the reward event of any ad this instance created, and reset after every callback.
        /// </summary>
        bool userEarnedReward = false;


        private protected override string GetAdUnitId(string placement) {

            string value;
            if(!adUnitsByPlacement.TryGetValue(placement, out value)) {
                value = placement; // placement is ad unit id
            }

            return value;
        }

        /// <summary>
        /// Returns null when no key contains "restore"; when several keys match, dictionary order
        /// decides.
        /// </summary>
        private protected override string GetPlacementToLoad() {
            Debug.Log("Getting list of adUnits: " + adUnitsByPlacement.Count + ", searching for: restore");
            foreach(var item in adUnitsByPlacement)
            {
                if (item.Key.Contains("restore"))
                {
                    Debug.Log("Found on loading placemnet " + item.Key);
                    return item.Key;
                }

            }
            
            return null;
        }

        void OnUserEarnedReward(object sender, Reward reward) {
            userEarnedReward = true;
        }

        /// <summary>
        /// The incoming adInfo is replaced. A success after a reward reports "videoViewed", while a
        /// success without a reward, or any failure, reports an empty string. The flag is then
        /// reset so the next show starts at false.
        /// </summary>
        private protected override void FireCallback(bool success, string adInfo) {

            base.FireCallback(success, success && userEarnedReward ? "videoViewed" : "");
            userEarnedReward = false;
        }

        /// <summary>
        /// Returns a copy, as the interstitial does.
        /// </summary>
        private protected override Dictionary<string, string> GetAdUnitsByPlacement() {

            return new Dictionary<string, string>(adUnitsByPlacement);
        }

        /// <summary>
        /// Each ad gets the reward handler here, and DestroyAd removes it before destroying the ad.
        /// </summary>
        private protected override RewardedAd CreateAd(string adUnitId) {

            RewardedAd ad = new RewardedAd(adUnitId);

            ad.OnUserEarnedReward += OnUserEarnedReward;

            return ad;
        }

        private protected override void LoadAd(RewardedAd ad, AdRequest adRequest) {

            ad.LoadAd(adRequest);
        }

        private protected override bool IsAdLoaded(RewardedAd ad) {

            return ad.IsLoaded();
        }

        private protected override void ShowAd(RewardedAd ad) {

            ad.Show();
        }

        protected override ResponseInfo GetAdResponseInfo(RewardedAd ad) {
            return ad.GetResponseInfo();
        }

        private protected override void DestroyAd(RewardedAd ad) {

            ad.OnUserEarnedReward -= OnUserEarnedReward;

            ad.Destroy();
        }
    }

}
