using UnityEngine;

/// <summary>
/// The popped kernels: their count against the pot's total, and the row of popcorns.
/// </summary>
public partial class ControllerPannocchia
{
    [Header("SCOPPIO")]
    public GameObject fumo;
    public GameObject chiccoScoppiato;

    public void AumentaChicchiScoppiati()
    {
        chicchiScoppiati++;
        scrittaPunteggio.text = $"{chicchiScoppiati}/{chicchiIniziali}";
    }

    /// <summary>
    /// The pot is full when the popped kernels reach the level's total: the cob is done.
    /// </summary>
    public void ControllaPottorino()
    {
        if (chicchiScoppiati == chicchiIniziali)
            AumentaPunteggio();
    }

    /// <summary>
    /// Lines popcorns in containerPopCorn from posizioneIniziale to posizioneFinale, one every
    /// spessoreChicco, turned as direzioneCreazione.
    /// </summary>
    public void CreaFilaPopCorn()
    {
        float lunghezza = Vector3.Distance(posizioneIniziale.position, posizioneFinale.position);
        for (float d = 0f; d <= lunghezza; d += spessoreChicco)
            Instantiate(prefabPopCorn, Vector3.MoveTowards(posizioneIniziale.position, posizioneFinale.position, d), direzioneCreazione.rotation, containerPopCorn);
    }
}
