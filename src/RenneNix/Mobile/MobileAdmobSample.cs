using CalveNor.Antistress.Models;

namespace RenneNix.Mobile
{
    /// <summary>
    /// Another game's AdMob sample, reached by the toys it lent: shows this game's interstitial
    /// once its ads are made.
    /// </summary>
    public static class MobileAdmobSample
    {
        public static void ShowInterstitial()
        {
            AntistressGameObject annunci = AntistressGameObject.instance;
            if (annunci == null || annunci.interstitial == null) return;
            annunci.interstitial.Show(InterstitialAdPlacement.GameFinished.ToString(), (mostrato, info) => { });
        }
    }
}
