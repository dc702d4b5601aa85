using UnityEngine;
using UnityEngine.UI;
using CalveNor.Antistress.Models;

/// <summary>
/// Four screens (hub, buy, watch-ad, assistenza), each with its own show and hide method.
/// </summary>
public class MenuCompraQuietPack : MonoBehaviour
{
    public GameObject schermataHub;
    public GameObject schermataBuy;
    public GameObject schermataWatchAd;
    public GameObject schermataAssistenza;
    /// <summary>
    /// Header only labels the following fields in the Unity Inspector.
    /// </summary>
    [Header("Bottoni Schermate")]
    public GameObject bottoneWatchAd;

    /// <summary>
    /// The quiet pack's product id in the store.
    /// </summary>
    public string idQuietPack;

    public void MostraSchermataBuy() => schermataBuy.SetActive(true);

    public void MostraSchermataWatchAd() => schermataWatchAd.SetActive(true);

    public void MostraSchermataAssistenza() => schermataAssistenza.SetActive(true);

    public void MostraSchermataHub() => schermataHub.SetActive(true);

    public void NascondiSchermataWatchAd() => schermataWatchAd.SetActive(false);

    public void NascondiSchermataBuy() => schermataBuy.SetActive(false);

    public void NascondiSchermataHub() => schermataHub.SetActive(false);

    public void NascondiSchermataAssistenza() => schermataAssistenza.SetActive(false);

    /// <summary>
    /// The buy screen's button: asks the store for the quiet pack.
    /// </summary>
    public void AcquistaPremuto() => IAPManager.Instance.Acquista(idQuietPack);

    /// <summary>
    /// The quiet pack product's success callback: the store has taken the payment, so the pack is
    /// the player's, saved, and the buy screens close.
    /// </summary>
    public void QuietPackAcquistato()
    {
        AntistressUser.instance.hasQuietPack = true;
        AntistressUser.instance.Save();
        NascondiSchermataBuy();
        NascondiSchermataHub();
    }
}
