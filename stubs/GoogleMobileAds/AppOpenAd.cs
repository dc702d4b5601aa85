// Stand-in for the Google Mobile Ads app-open ad (static LoadAd with orientation and callback): the callback gets a loaded ad on the next frame; Show records it (StandIn.Host.AdsShown) and, within the call, raises the opening, the impression, then the closed event; no paid event is raised.
using System;
using UnityEngine;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class AppOpenAd
    {
        readonly string adUnitId;
        readonly ResponseInfo responseInfo;
        bool shown, destroyed;

        public event EventHandler<EventArgs> OnAdDidPresentFullScreenContent;
        public event EventHandler<EventArgs> OnAdDidDismissFullScreenContent;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToPresentFullScreenContent;
        public event EventHandler<EventArgs> OnAdDidRecordImpression;
        public event EventHandler<AdValueEventArgs> OnPaidEvent;

        AppOpenAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            responseInfo = new ResponseInfo(AdsStandIn.NextResponseId());
        }

        public static void LoadAd(string adUnitID, ScreenOrientation orientation, AdRequest request, Action<AppOpenAd, AdFailedToLoadEventArgs> adLoadCallback) =>
            AdsStandIn.NextFrame(() => adLoadCallback?.Invoke(new AppOpenAd(adUnitID), null));

        public void Show()
        {
            if (shown || destroyed)
            {
                OnAdFailedToPresentFullScreenContent?.Invoke(this, new AdErrorEventArgs { AdError = new AdError(3, "com.google.android.gms.ads", "The ad is not ready.") });
                return;
            }
            shown = true;
            AdsStandIn.Shown("appopen", adUnitId);
            OnAdDidPresentFullScreenContent?.Invoke(this, EventArgs.Empty);
            OnAdDidRecordImpression?.Invoke(this, EventArgs.Empty);
            OnAdDidDismissFullScreenContent?.Invoke(this, EventArgs.Empty);
        }

        public string GetAdUnitID() => adUnitId;

        public ResponseInfo GetResponseInfo() => responseInfo;

        public void Destroy() => destroyed = true;
    }
}
