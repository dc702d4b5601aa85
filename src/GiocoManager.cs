using UnityEngine;

/// <summary>
/// The manager of a game in play: shows and hides its end-of-game screen.
/// </summary>
public class GiocoManager : MonoBehaviour
{
    public GameObject schermoFinePartita;

    public void aggiungiSchermoFinePartita()
    {
        schermoFinePartita.SetActive(true);
    }

    public void levaSchermoFinePartita()
    {
        schermoFinePartita.SetActive(false);
    }
}
