using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace CalveNor.Shared.Ads.AdMob
{
    /// <summary>
    /// Wraps one AdMob app-open ad: loads it after SDK start, shows it at most once at a time, and
    /// reloads after it closes or fails to show.
    /// </summary>
    internal class AppOpenAdManager
    {
        private static AppOpenAdManager _instance;
        internal static AppOpenAdManager instance => _instance;

        // Hold the instance of AppOpenAd.
        private AppOpenAd ad;

        // Keep track of if an ad is currently showing to prevent overlapping ad displays.
        // This is set to true when an ad is displayed, and false when that ad fails to show or when the ad
        // is dismissed (either by the user or by the app).
        private bool isShowingAd = false;

        /// <summary>
        /// Keep track of the time when an ad is loaded to ensure you don't show an expired ad.
        /// </summary>
        private DateTime loadTime;

        internal AppOpenAdManager()
        {
            _instance = this;
        }

        /// <summary>
        /// Check if ad exists and can be shown.
        /// </summary>
        private bool IsAdAvailable
        {
            get
            {
                // An ad loaded more than four hours ago counts as unavailable; e.g. loaded at
                // 09:00 UTC, it is last shown before 13:00 UTC.
                return ad != null && (System.DateTime.UtcNow - loadTime).TotalHours < 4;
            }
        }

        internal void Initialize()
        {
            // The app is muted and its ad volume set to zero before the SDK starts, so these
            // settings are in place for every ad it loads.
            MobileAds.SetApplicationMuted(true);
            MobileAds.SetApplicationVolume(0);
            DataPolicyRuntime.SetICPolicyFromPrevious();

            DataPolicy.WriteSettings();

            // Ad callbacks then run on Unity's main thread, so handlers may touch Unity objects
            // directly.
            MobileAds.RaiseAdEventsOnUnityMainThread = true;
            MobileAds.Initialize(_ =>
            {
                // The first load waits for SDK initialization to finish.
                LoadAd();
            });
        }

        /// <summary>
        /// Loads the ad.
        /// </summary>
        public void LoadAd()
        {
            // Clean up the old ad before loading a new one.
            if (ad != null)
            {
                // Destroy before dropping the reference so the native ad's resources are released.
                ad.Destroy();
                ad = null;
            }

            string adUnit = AntistressGameObject.instance.GetAdMobAppOpenAdUnit();
            // No request is made once the app-open impression limit is reached or when no ad unit
            // is configured.
            if (Advertising.ExceededAppOpenAdImpression || string.IsNullOrEmpty(adUnit))
                return;

            Debug.Log("Loading the app open ad.");

            AdRequest request = new AdRequest();

            AppOpenAd.LoadAd(adUnit,
              Screen.orientation,
              request,
                (AppOpenAd ad, AdFailedToLoadEventArgs error) =>
                {
                    if (error != null)
                    {
                        Debug.Log("App open ad failed to load with error: " + error.LoadAdError.GetMessage());
                        return;
                    }

                    Debug.Log("App open ad loaded with response : " + ad.GetResponseInfo());

                    // The parameter shadows the field, so this assignment goes through "this".
                    this.ad = ad;
                    this.loadTime = DateTime.UtcNow;
                });
        }
        
        internal void ShowAdIfAvailable()
        {
            // Returns quietly when the ad is missing, expired or already on screen; nothing is
            // loaded here.
            if (!IsAdAvailable || isShowingAd)
                return;

            Debug.Log("Showing app open ad.");

            // Register to ad events to extend functionality.
            ad.OnAdDidDismissFullScreenContent += HandleAdDidDismissFullScreenContent;
            // Handlers are added on every show, and only the dismiss and failure handlers remove
            // themselves, so the others stay attached to this ad until it is destroyed.
            ad.OnAdFailedToPresentFullScreenContent += HandleAdFailedToPresentFullScreenContent;
            ad.OnAdDidPresentFullScreenContent += HandleAdDidPresentFullScreenContent;
            ad.OnAdDidRecordImpression += HandleAdDidRecordImpression;
            ad.OnPaidEvent += HandlePaidEvent;

            // Show the app open ad.
            ad.Show();
        }

        private void HandleAdDidDismissFullScreenContent(object sender, EventArgs args)
        {
            Debug.Log("App open ad closed.");
            // Set the flag to false to allow showing another app open ad.
            isShowingAd = false;
            ad.OnAdDidDismissFullScreenContent -= HandleAdDidDismissFullScreenContent;

            // Load a new app open ad.
            LoadAd();
        }

        private void HandleAdFailedToPresentFullScreenContent(object sender, AdErrorEventArgs args)
        {
            Debug.Log(
                "App open ad failed to show with error: " + args.AdError.GetMessage());

            // Set the flag to false to allow showing another app open ad.
            isShowingAd = false;
            ad.OnAdFailedToPresentFullScreenContent -= HandleAdFailedToPresentFullScreenContent;

            // Load a new app open ad.
            LoadAd();
        }

        private void HandleAdDidPresentFullScreenContent(object sender, EventArgs args)
        {
            Debug.Log("App open ad displayed.");

            // The flag is set only once the ad is actually presented, not when Show is called.
            isShowingAd = true;
        }

        private void HandleAdDidRecordImpression(object sender, EventArgs args)
        {
            Debug.Log("App open ad recorded an impression.");
        }

        private void HandlePaidEvent(object sender, AdValueEventArgs args)
        {
            // Null when the sender is not an AppOpenAd; the value is passed on as the ad unit
            // either way.
            string adUnit = (sender as AppOpenAd)?.GetAdUnitID();
            Advertising.ShowFaderAd();
            Advertising.TrackAdImpressionIfNeeded(MobileAppImpression.AppOpenAdPrefixAndroid, adUnit, "Google_AdMob", args);
        }
    }
}
