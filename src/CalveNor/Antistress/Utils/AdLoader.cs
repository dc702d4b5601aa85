using System;
using CalveNor.Antistress.Models;
using UnityEngine;

namespace CalveNor.Antistress.Utils
{
    /// <summary>
    /// The full-screen loader shown while a full-screen ad loads and plays.
    /// </summary>
    internal class AdLoader : MonoBehaviour
    {
        /// <summary>
        /// Shows a rewarded ad (type 0) or an interstitial; onRewardAdComplete gets whether the
        /// reward was earned (for an interstitial, whether it was shown) and the ad's info.
        /// </summary>
        internal void Show(int type, string rewardAdCallBackParameter, Action<bool, string> onRewardAdComplete)
        {
            Debug.Log("AdLoader shows ad type " + type + " for " + rewardAdCallBackParameter);
            gameObject.SetActive(true);
            var ads = AntistressGameObject.instance;
            if (type == 0)
                ads.rewardedAd.Show(RewardedAdPlacement.UnlockAll.ToString(), (shown, adInfo) => onRewardAdComplete(shown && adInfo == "videoViewed", adInfo));
            else
                ads.interstitial.Show(InterstitialAdPlacement.GameFinished.ToString(), onRewardAdComplete);
        }
    }
}
