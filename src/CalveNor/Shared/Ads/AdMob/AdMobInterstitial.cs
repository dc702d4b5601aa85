/*
 * Supplies the interstitial-specific steps for AdMobAdBase: the placement map, the placement to
 * preload, and direct calls into InterstitialAd to create, load, show, check loading, read
 * response info and destroy.
 */
using UnityEngine;

using System.Collections.Generic;

using GoogleMobileAds.Api;


namespace CalveNor.Shared.Ads.AdMob {


    class AdMobInterstitial : AdMobAdBase<InterstitialAd>, IInterstitial {

        /// <summary>
        /// Must be set before any of these overrides run, since each reads it without a null check.
        /// </summary>
        internal static Dictionary<string, string> adUnitsByPlacement;

        internal static bool loadingBlocked = false;


        /// <summary>
        /// Returns a copy, so callers can change it without touching the static map.
        /// </summary>
        private protected override Dictionary<string, string> GetAdUnitsByPlacement() {

            return new Dictionary<string, string>(adUnitsByPlacement);
        }

        /// <summary>
        /// Falls back to the placement itself when no mapping exists.
        /// </summary>
        private protected override string GetAdUnitId(string placement) {

            string value;
            if(!adUnitsByPlacement.TryGetValue(placement, out value)) {
                value = placement; // placement is ad unit id
            }

            return value;
        }

        /// <summary>
        /// Picks the first key containing "gameplay" in dictionary enumeration order, which is
        /// unspecified. Returns null when no key matches.
        /// </summary>
        private protected override string GetPlacementToLoad() {

            foreach(var item in adUnitsByPlacement)
            {
                if (item.Key.Contains("gameplay"))
                {
                    Debug.Log("Found on loading placemnet " + item.Key);
                    return item.Key;
                }

            }
            
            return null;
        }

        private protected override InterstitialAd CreateAd(string adUnitId) {

            return new InterstitialAd(adUnitId);
        }

        private protected override bool IsAdLoaded(InterstitialAd ad) {

            return ad.IsLoaded();
        }

        private protected override void ShowAd(InterstitialAd ad) {

            ad.Show();
        }

        protected override ResponseInfo GetAdResponseInfo(InterstitialAd ad) {
            return ad.GetResponseInfo();
        }

        private protected override void DestroyAd(InterstitialAd ad) {

            ad.Destroy();
        }

        private protected override void LoadAd(InterstitialAd ad, AdRequest adRequest) {

            ad.LoadAd(adRequest);
        }
    }

}
