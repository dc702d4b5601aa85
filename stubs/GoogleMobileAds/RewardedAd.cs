// Stand-in for the Google Mobile Ads rewarded ad (constructor and LoadAd form), as FullScreenAd describes; OnUserEarnedReward is raised only when a test granted the reward (StandIn.Host.GrantNextReward), never otherwise.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class RewardedAd : FullScreenAd
    {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId, "rewarded") { }

        private protected override void Presented()
        {
            if (AdsStandIn.TakeReward(out var amount, out var type))
                OnUserEarnedReward?.Invoke(this, new Reward { Amount = amount, Type = type });
        }
    }
}
