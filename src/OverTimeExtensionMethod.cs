using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Scale, fade, move and turn over time: after delay, for tempo seconds, the value follows curva
/// (0 at the start value, 1 at the end). They run on a coroutine of the object's own MonoBehaviour.
/// </summary>
public static class OverTimeExtensionMethod
{
    public static Coroutine ScalaOverTime(this Transform trans, Vector3 scalaIniziale, Vector3 scalaFinale, AnimationCurve curva, float delay, float tempo, Transform esecutore = null)
    {
        return Esegui(esecutore ?? trans, delay, tempo, curva, false, null, t => trans.localScale = Vector3.LerpUnclamped(scalaIniziale, scalaFinale, t));
    }

    /// <summary>
    /// From the scale the object has when the delay is over.
    /// </summary>
    public static Coroutine ScalaOverTime(this Transform trans, Vector3 scalaFinale, AnimationCurve curva, float delay, float tempo, Transform esecutore = null)
    {
        Vector3 scalaIniziale = Vector3.zero;
        return Esegui(esecutore ?? trans, delay, tempo, curva, false, () => scalaIniziale = trans.localScale, t => trans.localScale = Vector3.LerpUnclamped(scalaIniziale, scalaFinale, t));
    }

    public static Coroutine OpacitaOverTime(this Transform trans, CanvasGroup gruppo, float opacitaIniziale, float opacitaFinale, AnimationCurve curva, float delay, float tempo)
    {
        return Esegui(trans, delay, tempo, curva, false, null, t => gruppo.alpha = Mathf.LerpUnclamped(opacitaIniziale, opacitaFinale, t));
    }

    public static Coroutine OpacitaOverTime(this Transform trans, CanvasGroup gruppo, float opacitaFinale, AnimationCurve curva, float delay, float tempo)
    {
        float opacitaIniziale = 0f;
        return Esegui(trans, delay, tempo, curva, false, () => opacitaIniziale = gruppo.alpha, t => gruppo.alpha = Mathf.LerpUnclamped(opacitaIniziale, opacitaFinale, t));
    }

    /// <summary>
    /// Moves the anchored position by vettore; with large the curve may overshoot, otherwise its
    /// values are kept within 0 and 1.
    /// </summary>
    public static Coroutine MuoviOverTime(this RectTransform esecutore, RectTransform rect, Vector2 vettore, bool large, AnimationCurve curva, float delay, float tempo)
    {
        Vector2 partenza = Vector2.zero;
        return Esegui(esecutore, delay, tempo, curva, !large, () => partenza = rect.anchoredPosition, t => rect.anchoredPosition = partenza + vettore * t);
    }

    /// <summary>
    /// Turns the object by rotazione from the rotation it has when the delay is over.
    /// </summary>
    public static Coroutine RuotaOverTime(this Transform trans, Quaternion rotazione, AnimationCurve curva, float delay, float tempo)
    {
        Quaternion partenza = Quaternion.identity;
        return Esegui(trans, delay, tempo, curva, false, () => partenza = trans.localRotation, t => trans.localRotation = partenza * Quaternion.SlerpUnclamped(Quaternion.identity, rotazione, t));
    }

    static Coroutine Esegui(Component proprietario, float delay, float tempo, AnimationCurve curva, bool limita, Action inizio, Action<float> applica)
    {
        MonoBehaviour esecutore = proprietario.GetComponent<MonoBehaviour>();
        return esecutore.StartCoroutine(Anima(delay, tempo, curva, limita, inizio, applica));
    }

    static IEnumerator Anima(float delay, float tempo, AnimationCurve curva, bool limita, Action inizio, Action<float> applica)
    {
        // A curve that falls from 1 to 0 (the bathtub's squeeze) gives the share of the way still
        // to go, so the value still ends at the end value.
        bool discendente = curva.Evaluate(0f) > curva.Evaluate(1f);
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        inizio?.Invoke();
        for (float trascorso = 0f; trascorso < tempo; trascorso += Time.deltaTime)
        {
            float valore = curva.Evaluate(trascorso / tempo);
            if (discendente)
                valore = 1f - valore;
            applica(limita ? Mathf.Clamp01(valore) : valore);
            yield return null;
        }
        applica(discendente ? 1f - curva.Evaluate(1f) : curva.Evaluate(1f));
    }
}
