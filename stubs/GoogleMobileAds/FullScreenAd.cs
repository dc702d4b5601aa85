// Stand-in for what the Google Mobile Ads interstitial and rewarded ad share (constructor and LoadAd form): an ad loads on the next frame; Show records it (StandIn.Host.AdsShown) and, within the call, raises the opening then the closed event; a shown ad must be loaded again.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public abstract class FullScreenAd
    {
        readonly string adUnitId, kind;
        bool loaded, destroyed;
        ResponseInfo responseInfo;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdDidPresentFullScreenContent;
        public event EventHandler<EventArgs> OnAdDidDismissFullScreenContent;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToPresentFullScreenContent;

        private protected FullScreenAd(string adUnitId, string kind) { this.adUnitId = adUnitId; this.kind = kind; }

        public void LoadAd(AdRequest request)
        {
            AdsStandIn.NextFrame(() =>
            {
                if (destroyed) return;
                loaded = true;
                responseInfo = new ResponseInfo(AdsStandIn.NextResponseId());
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => loaded && !destroyed;

        public void Show()
        {
            if (!IsLoaded())
            {
                OnAdFailedToPresentFullScreenContent?.Invoke(this, new AdErrorEventArgs { AdError = new AdError(3, "com.google.android.gms.ads", "The ad is not ready.") });
                return;
            }
            loaded = false;
            AdsStandIn.Shown(kind, adUnitId);
            OnAdDidPresentFullScreenContent?.Invoke(this, EventArgs.Empty);
            Presented();
            OnAdDidDismissFullScreenContent?.Invoke(this, EventArgs.Empty);
        }

        /// What the ad does while it is on screen.
        private protected virtual void Presented() { }

        public ResponseInfo GetResponseInfo() => responseInfo;

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
