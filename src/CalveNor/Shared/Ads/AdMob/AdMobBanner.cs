/*
 * Shows AdMob banners at the top of the screen, keyed by placement, with one holder per placement
 * that carries the current BannerView, an active flag, a destroyed flag and the pending result
 * callback. Show either reuses the holder's view or builds and loads a new one. A coroutine then
 * gives the load three seconds of unscaled time before it reports failure. Load success, load
 * failure and the timeout all report through FireCallback, so each Show yields at most one result.
 * The SDK events carry only the sender, and GetPlacement maps it back to a placement by comparing
 * it with each holder's view.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using GoogleMobileAds.Api;

using Gallelin.Common;


namespace CalveNor.Shared.Ads.AdMob {


    class AdMobBanner : IBanner {

        /// <summary>
        /// Maps placement to ad unit id. It must be assigned before the first load, because
        /// GetAdUnitId reads it without a null check.
        /// </summary>
        internal static Dictionary<string, string> adUnitsByPlacement;


        public bool loading {
            get {
                return _loading;
            }
        }
        /// <summary>
        /// A single flag for all placements. Show sets it when it starts a load, and only
        /// OnAdLoaded or OnAdFailedToLoad clear it. While it is set, Destroy keeps the view.
        /// </summary>
        bool _loading = false;

        /// <summary>
        /// Static, so every AdMobBanner instance and both SDK event handlers see the same holders.
        /// </summary>
        static Dictionary<string, AdHolder> adHoldersByPlacement = new Dictionary<string, AdHolder>();
        /// <summary>
        /// WaitForLoadingTimeout reads this every frame, so a second Show for the same placement
        /// moves the deadline of a wait that is already running.
        /// </summary>
        Dictionary<string, float> loadingStartedAtByPlacement = new Dictionary<string, float>();


        private protected string GetAdUnitId(string placement) {

            string value;
            if(!adUnitsByPlacement.TryGetValue(placement, out value)) {
                value = placement; // placement is ad unit id
            }

            return value;
        }


        public void Show(string placement, Action<bool, float> callback) {

            var adHolder = FindOrInitializeAdHolder(placement);

            adHolder.active = true;
            adHolder.destroyed = false;
            adHolder.callback = callback;

            // LoadAd stores the view before it has loaded, so this branch also runs for a view
            // whose load is still pending. The result reports half of the view's pixel height.
            if(adHolder.ad != null) {

                adHolder.ad.Show();

                FireCallback(adHolder, true, adHolder.ad.GetHeightInPixels()/2);

                return;
            }

            // start loading

            _loading = true;
            loadingStartedAtByPlacement[placement] = Time.unscaledTime;

            LoadAd(adHolder);

            // StartCoroutine needs a MonoBehaviour, so the coroutine is hosted by the
            // ApplicationController instance.
            ApplicationController.GetOrCreateInstance().StartCoroutine(WaitForLoadingTimeout(adHolder, placement));
        }

        /// <summary>
        /// Loops one frame at a time until three seconds of unscaled time have passed since the
        /// latest start. For example, a start at 10.0 ends the wait on the first frame at or after
        /// 13.0. A callback that is still pending means no load event has reported, so the view is
        /// discarded and failure is reported with height 0.
        /// </summary>
        IEnumerator WaitForLoadingTimeout(AdHolder adHolder, string placement) {

            while(Time.unscaledTime - loadingStartedAtByPlacement[placement] < 3) {
                yield return null;
            }

            if(!adHolder.destroyed && adHolder.callback != null) { // still waiting for onAdLoaded or onAdFailedToLoad

                if(adHolder.ad != null) {
                    // The old view is hidden, unsubscribed and destroyed, so the next Show builds
                    // a new banner.
                    adHolder.ad.OnAdLoaded -= OnAdLoaded;
                    adHolder.ad.OnAdFailedToLoad -= OnAdFailedToLoad;
                    adHolder.ad.Hide();
                    adHolder.ad.Destroy();
                    adHolder.ad = null;
                }

                FireCallback(adHolder, false, 0);
            }
        }

        void LoadAd(AdHolder adHolder) {

            Debug.Log("AdMobUnity loadAd when loading is " + loading);

            // The request comes from the wrapper's builder, which needs AdMobWrapper.instance to
            // be set. The placement is added to it as an extra.
            var builder = AdMobWrapper.instance.CreateAppRequestBuilder();

            builder.AddExtra("placement_id", adHolder.placement);

            var adUnitId = GetAdUnitId(adHolder.placement);
            Debug.Log("Load banner ad with placememt "+adHolder.placement+" and adUnitId "+adUnitId);
            BannerView banner = new BannerView(adUnitId, new AdSize(320, 53), AdPosition.Top);

            banner.OnAdLoaded += OnAdLoaded;
            banner.OnAdFailedToLoad += OnAdFailedToLoad;
            banner.LoadAd(builder.Build());

            adHolder.ad = banner;
        }

        /// <summary>
        /// Only the loaded handler is removed; the failure handler stays attached. For an inactive
        /// holder, such as one destroyed mid-load, this handler does not call Show, and the view
        /// stays in the holder for the next Show to reuse.
        /// </summary>
        void OnAdLoaded(object sender, EventArgs e) {

            string placement = GetPlacement(sender);
            Debug.Log("AdMobUnity OnAdLoaded placement " + placement);
            if(string.IsNullOrEmpty(placement)) {
                return;
            }

            adHoldersByPlacement[placement].ad.OnAdLoaded -= OnAdLoaded;

            _loading = false;

            var adHolder = adHoldersByPlacement[placement];

            if(adHolder.active) {

                adHolder.ad.Show();

                FireCallback(adHolder, true, adHolder.ad.GetHeightInPixels()/2);
            }
        }

        void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) {

            string placement = GetPlacement(sender);
            Debug.Log("AdMobUnity OnAdFailedToLoad placement " + placement + " errorCode " + e.LoadAdError);
            if(string.IsNullOrEmpty(placement)) {
                return;
            }

            _loading = false;

            var adHolder = adHoldersByPlacement[placement];

            if(adHolder.ad != null) {
                adHolder.ad = null;
            }

            if(adHolder.active) {
                FireCallback(adHolder, false, 0);
            }
        }

        void FireCallback(AdHolder adHolder, bool success, float height) {

            Debug.Log("AdMobUnity FireCallback success " + success + " height " + height + " placement " + adHolder.placement);

            // Each callback fires at most once, because it is cleared right after the call. A
            // second call finds no callback and does nothing.
            if(adHolder.callback == null) {
                return;
            }
            adHolder.callback(success, height);
            adHolder.callback = null;
        }

        /// <summary>
        /// Unknown placements are ignored, so no holder is created for them. Clearing the callback
        /// silences any result still pending from a load or the timeout.
        /// </summary>
        public void Destroy(string placement) {

            if(!adHoldersByPlacement.ContainsKey(placement)) {
                return;
            }

            var adHolder = FindOrInitializeAdHolder(placement);

            adHolder.active = false;
            adHolder.destroyed = true;
            adHolder.callback = null;

            if(loading) {
                return;
            }
            
            if(adHolder.ad == null) {
                return;
            }
            
            adHolder.ad.Hide();
            adHolder.ad.Destroy();
            adHolder.ad = null;
        }

        public bool IsActive(string placement) {

            if(!Debug.isDebugBuild) {
                Debug.LogWarning("IsActive is not supported in AdMobUnity");
            }

            return false;
        }

        AdHolder FindOrInitializeAdHolder(string placement) {

            AdHolder result;
            if(!adHoldersByPlacement.TryGetValue(placement, out result)) {
                result = new AdHolder {placement = placement};
                adHoldersByPlacement.Add(placement, result);
            }

            return result;
        }

        string GetPlacement(object sender) {

            var placements = new List<string>(adHoldersByPlacement.Keys);

            for(int i = 0; i < placements.Count; ++i) {

                var placement = placements[i];
                var adHolder = adHoldersByPlacement[placement];

                var senderAsAbstractAdObject = sender as AbstractAd;
                if(senderAsAbstractAdObject != null) {

                    if(adHolder.ad != (senderAsAbstractAdObject as BannerView)) {
                        continue;
                    }
                }
                else {

                    if(adHolder.ad != sender) {
                        continue;
                    }
                }

                return placement;
            }

            return null;
        }


        private class AdHolder {

            internal string placement;
            internal bool active;
            internal BannerView ad;
            internal bool destroyed;
            internal Action<bool, float> callback;
        }

    }

}
