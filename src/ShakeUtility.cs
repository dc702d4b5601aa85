using System.Collections;
using CalveNor.Shared.Data;
using UnityEngine;

/// <summary>
/// Shakes a transform in place, from code that is not a MonoBehaviour.
/// </summary>
public static class ShakeUtility
{
    public static Coroutine StartCoroutine(IEnumerator coroutine)
    {
        return ManagerCoroutine.StartCoroutine("ShakeUtility", coroutine);
    }

    /// <summary>
    /// Moves the transform by random offsets up to intensita, fading to nothing over durata seconds,
    /// then puts it back where it was.
    /// </summary>
    public static IEnumerator Shake(Transform trasformazione, float durata, float intensita)
    {
        Vector3 posizioneIniziale = trasformazione.localPosition;
        for (float tempo = 0f; tempo < durata; tempo += Time.deltaTime)
        {
            trasformazione.localPosition = posizioneIniziale + Random.insideUnitSphere * intensita * (1f - tempo / durata);
            yield return null;
        }
        trasformazione.localPosition = posizioneIniziale;
    }
}
