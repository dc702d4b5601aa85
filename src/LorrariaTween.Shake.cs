using UnityEngine;

/// <summary>
/// LorrariaTween's shakes: the object's local position jitters around where it was, then returns.
/// </summary>
public partial class LorrariaTween
{
    public enum AssiVector3 { X, Y, Z }

    /// <summary>
    /// Random offsets that fade from magnitudine to nothing over tempoVibrazioneTotale.
    /// </summary>
    static void ShakeLocalOriginale_Impl(GameObject gameObject, float tempoVibrazioneTotale, float magnitudine, Vector3? posizioneLocaleIniziale, Vector3? modificatoreAssi)
    {
        Transform trans = gameObject.transform;
        Vector3 centro = posizioneLocaleIniziale ?? trans.localPosition, assi = modificatoreAssi ?? Vector3.one;
        Valore(gameObject, magnitudine, 0f, tempoVibrazioneTotale).SetCurvaAnimazione(TipoCurvaAnimazione.Lineare)
            .SetOnUpdate((float intensita) => trans.localPosition = centro + Vector3.Scale(Random.insideUnitSphere, assi) * intensita)
            .SetOnComplete(() => trans.localPosition = centro);
    }

    /// <summary>
    /// numeroVibrazioni swings of tempoPerVibrazione each, out and back to the centre in random
    /// directions; their size follows curvaAnimazione (fading out without one).
    /// </summary>
    static void ShakeLocalMultiploOriginaleAlCentro_Impl(GameObject gameObject, int numeroVibrazioni, float tempoPerVibrazione, float magnitudine, AnimationCurve curvaAnimazione, Vector3? posizioneLocaleIniziale, Vector3? modificatoreAssi)
    {
        Transform trans = gameObject.transform;
        Vector3 centro = posizioneLocaleIniziale ?? trans.localPosition, assi = modificatoreAssi ?? Vector3.one;
        Vector3 direzione = Vector3.zero;
        int vibrazione = -1;
        Valore(gameObject, 0f, 1f, numeroVibrazioni * tempoPerVibrazione).SetCurvaAnimazione(TipoCurvaAnimazione.Lineare)
            .SetOnUpdate((float progresso) =>
            {
                float fase = progresso * numeroVibrazioni;
                if ((int)fase != vibrazione)
                {
                    vibrazione = (int)fase;
                    direzione = Vector3.Scale(Random.onUnitSphere, assi);
                }
                float ampiezza = magnitudine * (curvaAnimazione != null ? curvaAnimazione.Evaluate(progresso) : 1f - progresso);
                trans.localPosition = centro + direzione * ampiezza * Mathf.Sin((fase - vibrazione) * Mathf.PI);
            })
            .SetOnComplete(() => trans.localPosition = centro);
    }
}
