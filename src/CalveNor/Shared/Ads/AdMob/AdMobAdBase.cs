using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using GoogleMobileAds.Api;

using Gallelin.Common;


namespace CalveNor.Shared.Ads.AdMob {


    /// <summary>
    /// Loads, keeps and shows one full-screen ad per placement; the subclasses wrap the SDK's ad
    /// type. A shown ad is used up, so the next one for its placement is loaded at once.
    /// </summary>
    abstract class AdMobAdBase<T> where T : class {

        /// <summary>
        /// Seconds Show waits for an ad that is still loading before it reports a failure.
        /// </summary>
        const float LOADING_TIMEOUT = 3;

        readonly Dictionary<string, T> adsByPlacement = new Dictionary<string, T>();

        Action<bool, string> callback;

        public bool loading => adsByPlacement.Values.Any(ad => !IsAdLoaded(ad));

        public bool showing { get; private set; }


        private protected abstract Dictionary<string, string> GetAdUnitsByPlacement();

        private protected abstract string GetAdUnitId(string placement);

        private protected abstract string GetPlacementToLoad();

        private protected abstract T CreateAd(string adUnitId);

        private protected abstract void LoadAd(T ad, AdRequest adRequest);

        private protected abstract bool IsAdLoaded(T ad);

        private protected abstract void ShowAd(T ad);

        protected abstract ResponseInfo GetAdResponseInfo(T ad);

        private protected abstract void DestroyAd(T ad);


        /// <summary>
        /// Preloads the placement the subclass names, if any.
        /// </summary>
        public void Initialize() {

            var placement = GetPlacementToLoad();
            if(placement != null) {
                Load(placement);
            }
        }

        public bool IsReady(string placement) {

            return adsByPlacement.TryGetValue(placement, out var ad) && IsAdLoaded(ad);
        }

        /// <summary>
        /// Shows the placement's ad, loading it first when there is none; the callback gets whether
        /// the ad was shown and its response id.
        /// </summary>
        public void Show(string placement, Action<bool, string> callback) {

            this.callback = callback;

            if(!adsByPlacement.ContainsKey(placement)) {
                Load(placement);
            }

            ApplicationController.GetOrCreateInstance().StartCoroutine(ShowCo(placement));
        }

        IEnumerator ShowCo(string placement) {

            var startedAt = Time.unscaledTime;
            while(!IsReady(placement) && Time.unscaledTime - startedAt < LOADING_TIMEOUT) {
                yield return null;
            }

            if(!IsReady(placement)) {
                FireCallback(false, "");
                yield break;
            }

            var ad = adsByPlacement[placement];
            adsByPlacement.Remove(placement);

            bool shown = false;
            showing = true;
            WhenClosed(ad, success => { shown = success; showing = false; });
            ShowAd(ad);

            yield return new WaitWhile(() => showing);

            var adInfo = GetAdResponseInfo(ad)?.GetResponseId();
            DestroyAd(ad);
            Load(placement);

            FireCallback(shown, adInfo);
        }

        /// <summary>
        /// The SDK's full-screen ads share no base type, so each one's closing events are taken
        /// apart: dismissed after showing, or failed to show.
        /// </summary>
        void WhenClosed(T ad, Action<bool> closed) {

            switch(ad) {
                case InterstitialAd interstitial:
                    interstitial.OnAdDidDismissFullScreenContent += (sender, args) => closed(true);
                    interstitial.OnAdFailedToPresentFullScreenContent += (sender, args) => closed(false);
                    break;
                case RewardedAd rewarded:
                    rewarded.OnAdDidDismissFullScreenContent += (sender, args) => closed(true);
                    rewarded.OnAdFailedToPresentFullScreenContent += (sender, args) => closed(false);
                    break;
            }
        }

        /// <summary>
        /// Each callback is called once.
        /// </summary>
        private protected virtual void FireCallback(bool success, string adInfo) {

            var callback = this.callback;
            this.callback = null;
            callback?.Invoke(success, adInfo);
        }

        void Load(string placement) {

            var builder = AdMobWrapper.instance.CreateAppRequestBuilder();
            builder.AddExtra("placement_id", placement);

            var ad = CreateAd(GetAdUnitId(placement));
            adsByPlacement[placement] = ad;
            LoadAd(ad, builder.Build());
        }
    }

}
