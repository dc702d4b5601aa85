using UnityEngine;
using UnityEngine.UI;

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

    public void MostraSchermataBuy() { }

    public void MostraSchermataWatchAd() { }

    public void MostraSchermataAssistenza() { }

    public void MostraSchermataHub() { }

    public void NascondiSchermataWatchAd() { }

    public void NascondiSchermataBuy() { }

    public void NascondiSchermataHub() { }

    public void NascondiSchermataAssistenza() { }
}
