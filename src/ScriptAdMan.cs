using CalveNor.Antistress.Models;

/// <summary>
/// The snooker game's ad calls, shown through the game's own interstitial.
/// </summary>
public static class ScriptAdMan
{
    /// <summary>
    /// Set when closing the ad goes back to the menu; cleared for an ad shown over the table.
    /// </summary>
    public static bool returnMenu;

    /// <summary>
    /// Shows the interstitial after a game's result.
    /// </summary>
    public static void HandleShowResultAd()
    {
        ManagerPubblicita.Istanza.PubblicitaMostrata();
        AntistressGameObject.instance.interstitial.Show(InterstitialAdPlacement.GameFinished.ToString(), (mostrata, info) => { });
    }
}
