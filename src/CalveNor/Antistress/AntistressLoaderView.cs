using System.Collections;
using CalveNor.Antistress.Menus;
using CalveNor.Antistress.Models;
using CalveNor.Antistress.Trackings;
using CalveNor.Shared.Ads.AdMob;
using CalveNor.Shared.Loader;
using CalveNor.Shared.Views;
using CalveNor.Shared.Models;
using CalveNor.Shared.ObvaLix;
using UnityEngine;

namespace CalveNor.Antistress
{
    /// <summary>
    /// The game's loader: its remote config, tracking, ads, start consent and menu.
    /// </summary>
    internal class AntistressLoaderView : ObvaLixLoaderView
    {
        private protected override void RegisterSingletons(Container container)
        {
            // Creates the game's remote config, which the shared code reaches as RemoteConfigBase.
            _ = RemoteConfigModel.instance;
            // Reads the player's saved data, the start consent among it, and counts this start.
            AntistressUser.instance.Load();
            AntistressUser.instance.appStarts++;
            AntistressUser.instance.Save();
        }

        private protected override void InitializeTracking() => new AntistressLogstashTracking().Initialize();

        internal override void InitializeAdsManager() => new AdMobWrapper();

        private protected override IEnumerator OpenAndWaitForConsentPopupCo()
        {
            if (AntistressUser.instance.startConsentGiven) yield break;
            yield return PopupManager.instance.OpenAndWaitForPopupCo<MenuConsent>();
        }

        private protected override IEnumerator WaitForMainViewCo()
        {
            yield return new WaitUntil(() => !SceneLoader.instance.isLoading && MainMenuLoader.instance != null);
            // The menu opens: its cross promotion shows once the app has been started often enough.
            var crossPromotion = FindObjectOfType<CrossPromotion>(true);
            if (crossPromotion != null) crossPromotion.MostraAppCrossPromotion(AntistressUser.instance.appStarts);
            if (RemoteConfigModel.instance.isAppVersionExpired)
                FindObjectOfType<MenuUpdateRequired>(true).Open();
            yield return FadeOutCoverCo();
        }
    }
}
