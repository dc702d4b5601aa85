using UnityEngine;

/// <summary>
/// The snooker game's own ad counter: with livKit on, a win may show an interstitial once
/// controllaPubblicita has counted enough wins since the last one.
/// </summary>
public class ManagerPubblicita : MonoBehaviour
{
    /// <summary>
    /// Turns the snooker game's in-game ads on; off by default, the game's own ads come after the toy.
    /// </summary>
    public static bool livKit;

    public static ManagerPubblicita Istanza;

    /// <summary>
    /// Set while an interstitial is paused on screen: no other is shown over it.
    /// </summary>
    public bool pubblicazioneInterstialPause;

    private int vittorieDallUltimaPubblicita;

    private void Awake()
    {
        Istanza = this;
    }

    /// <summary>
    /// Counts this win and returns the wins since the last interstitial.
    /// </summary>
    public int controllaPubblicita()
    {
        return ++vittorieDallUltimaPubblicita;
    }

    /// <summary>
    /// An interstitial was shown: the count starts again.
    /// </summary>
    public void PubblicitaMostrata()
    {
        vittorieDallUltimaPubblicita = 0;
    }
}
