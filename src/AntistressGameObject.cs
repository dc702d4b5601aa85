using System.Collections.Generic;
using CalveNor.Antistress.Models;
using CalveNor.Antistress.Trackings;
using CalveNor.Shared.Ads;
using CalveNor.Shared.Ads.AdMob;
using CalveNor.Shared.Models;
using UnityEngine;

/// <summary>
/// The game's object kept across scenes, holding its ad units: once the ads SDK is ready it
/// creates the ads, shows the banner, shows an interstitial after every few toys, and keeps the
/// rewarded ad that unlocks a toy.
/// </summary>
internal class AntistressGameObject : MonoBehaviour
{
    internal static AntistressGameObject instance;

    [SerializeField] private string adMobAppOpenAdUnit;
    [SerializeField] private string adMobBannerAdUnit;
    [SerializeField] private string adMobInterstitialAdUnit;
    [SerializeField] private string adMobRewardedAdUnit;

    internal IBanner banner;
    internal IInterstitial interstitial;
    internal IRewardedAd rewardedAd;

    /// <summary>
    /// Toys left or finished since the start.
    /// </summary>
    private int toysPlayed;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (AdMobWrapper.instance.ready) CreateAds();
        else AdMobWrapper.instance.OnReady += CreateAds;
    }

    private void OnDestroy()
    {
        Tracking.OnLevelQuit -= ShowInterstitialAfterToy;
        Tracking.OnLevelFinished -= ShowInterstitialAfterToy;
    }

    /// <summary>
    /// Back in the foreground, the app shows its app-open ad if one is loaded.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (!paused && AppOpenAdManager.instance != null) AppOpenAdManager.instance.ShowAdIfAvailable();
    }

    internal string GetAdMobAppOpenAdUnit() => adMobAppOpenAdUnit;

    private void CreateAds()
    {
        AdMobWrapper.instance.OnReady -= CreateAds;

        AdMobBanner.adUnitsByPlacement = new Dictionary<string, string> { [BannerPlacement.InGame.ToString()] = adMobBannerAdUnit };
        AdMobInterstitial.adUnitsByPlacement = new Dictionary<string, string> { [InterstitialAdPlacement.GameFinished.ToString()] = adMobInterstitialAdUnit };
        AdMobRewardedAd.adUnitsByPlacement = new Dictionary<string, string> { [RewardedAdPlacement.UnlockAll.ToString()] = adMobRewardedAdUnit };

        banner = new AdMobBanner();
        interstitial = new AdMobInterstitial();
        rewardedAd = new AdMobRewardedAd();
        interstitial.Initialize();
        rewardedAd.Initialize();
        new AppOpenAdManager().Initialize();

        banner.Show(BannerPlacement.InGame.ToString(), (shown, height) => Debug.Log("Banner shown: " + shown));

        Tracking.OnLevelQuit += ShowInterstitialAfterToy;
        Tracking.OnLevelFinished += ShowInterstitialAfterToy;
    }

    /// <summary>
    /// Every adsInterstitialsInterval toys, an interstitial; the user counts those shown.
    /// </summary>
    private void ShowInterstitialAfterToy(string toyId, float playTime)
    {
        if (++toysPlayed % RemoteConfigBase.instance.adsInterstitialsInterval != 0) return;

        interstitial.Show(InterstitialAdPlacement.GameFinished.ToString(), (shown, adInfo) =>
        {
            if (!shown) return;
            AntistressUser.instance.interstitialAdsShown++;
            AntistressUser.instance.Save();
        });
    }
}
