// Stand-in for the Google Mobile Ads rewarded ad (constructor and LoadAd form): it loads on the next frame; Show records it (StandIn.Host.AdsShown) and, within the call, raises the opening then the closed event; OnUserEarnedReward is raised only when a test granted the reward (StandIn.Host.GrantNextReward), never otherwise.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class RewardedAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;
        ResponseInfo responseInfo;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdDidPresentFullScreenContent;
        public event EventHandler<EventArgs> OnAdDidDismissFullScreenContent;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToPresentFullScreenContent;
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) { this.adUnitId = adUnitId; }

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
            AdsStandIn.Shown("rewarded", adUnitId);
            OnAdDidPresentFullScreenContent?.Invoke(this, EventArgs.Empty);
            if (AdsStandIn.TakeReward(out var amount, out var type))
                OnUserEarnedReward?.Invoke(this, new Reward { Amount = amount, Type = type });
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
