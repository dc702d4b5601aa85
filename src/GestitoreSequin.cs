using UnityEngine;

/// <summary>
/// One sequin of the fabric: remembers when it was generated and turns smoothly, from
/// partenzaRotazioneSmooth to arrivoRotazioneSmooth in timerMassimoRotazioneSmooth seconds,
/// whenever Sequin.OrientaSequin sets a new turn.
/// </summary>
public class GestitoreSequin : MonoBehaviour
{
    public float timerSequinGenerato;
    public Quaternion partenzaRotazioneSmooth;
    public Quaternion arrivoRotazioneSmooth;
    public float timerRotazioneSmooth;
    public float timerMassimoRotazioneSmooth;

    void Update()
    {
        if (timerMassimoRotazioneSmooth <= 0 || timerRotazioneSmooth >= timerMassimoRotazioneSmooth) return;
        timerRotazioneSmooth += Time.deltaTime;
        transform.localRotation = Quaternion.Slerp(partenzaRotazioneSmooth, arrivoRotazioneSmooth, timerRotazioneSmooth / timerMassimoRotazioneSmooth);
    }
}
