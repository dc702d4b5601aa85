// Stand-in for the Google Mobile Ads interstitial (constructor and LoadAd form): it loads on the next frame; Show records it (StandIn.Host.AdsShown) and, within the call, raises the opening then the closed event; a shown ad must be loaded again.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;
        ResponseInfo responseInfo;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdDidPresentFullScreenContent;
        public event EventHandler<EventArgs> OnAdDidDismissFullScreenContent;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToPresentFullScreenContent;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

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
            AdsStandIn.Shown("interstitial", adUnitId);
            OnAdDidPresentFullScreenContent?.Invoke(this, EventArgs.Empty);
            OnAdDidDismissFullScreenContent?.Invoke(this, EventArgs.Empty);
        }

        public ResponseInfo GetResponseInfo() => responseInfo;

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
