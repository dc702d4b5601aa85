using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutines that animate a transform over a time, for the callers to yield on.
/// </summary>
public static class AnimazioniScript
{
    /// <summary>
    /// Moves and turns oggetto to posizione and rotazione in tempo seconds (in local coordinates
    /// with coordinateLocali, on unscaled time with tempoIndipendente).
    /// </summary>
    public static IEnumerator RuotaPosizione(Transform oggetto, Vector3 posizione, Quaternion rotazione, float tempo, bool coordinateLocali, bool tempoIndipendente)
    {
        Vector3 posizioneIniziale = coordinateLocali ? oggetto.localPosition : oggetto.position;
        Quaternion rotazioneIniziale = coordinateLocali ? oggetto.localRotation : oggetto.rotation;
        for (float t = 0f; t < tempo; t += tempoIndipendente ? Time.unscaledDeltaTime : Time.deltaTime)
        {
            Imposta(oggetto, Vector3.Lerp(posizioneIniziale, posizione, t / tempo), Quaternion.Slerp(rotazioneIniziale, rotazione, t / tempo), coordinateLocali);
            yield return null;
        }
        Imposta(oggetto, posizione, rotazione, coordinateLocali);
    }

    /// <summary>
    /// Turns oggetto by gradi about its Y axis in tempo seconds; easing "linear" keeps an even
    /// speed, any other eases in and out.
    /// </summary>
    public static IEnumerator RuotaAsseY(Transform oggetto, float gradi, float tempo, string easing)
    {
        Quaternion rotazioneIniziale = oggetto.localRotation;
        for (float t = 0f; t < tempo; t += Time.deltaTime)
        {
            float progresso = easing == "linear" ? t / tempo : Mathf.SmoothStep(0f, 1f, t / tempo);
            oggetto.localRotation = rotazioneIniziale * Quaternion.Euler(0f, gradi * progresso, 0f);
            yield return null;
        }
        oggetto.localRotation = rotazioneIniziale * Quaternion.Euler(0f, gradi, 0f);
    }

    static void Imposta(Transform oggetto, Vector3 posizione, Quaternion rotazione, bool coordinateLocali)
    {
        if (coordinateLocali)
        {
            oggetto.localPosition = posizione;
            oggetto.localRotation = rotazione;
        }
        else
        {
            oggetto.SetPositionAndRotation(posizione, rotazione);
        }
    }
}
