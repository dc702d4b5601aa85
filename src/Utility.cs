using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small helpers shared by the toys.
/// </summary>
public static class Utility
{
    /// <summary>
    /// Coroutine that moves a value from iniziale to finale in durata seconds, handing every step to
    /// imposta (the last step is finale).
    /// </summary>
    public static IEnumerator CambiaFloatOverTime(float durata, Action<float> imposta, float iniziale, float finale)
    {
        for (float t = 0f; t < durata; t += Time.deltaTime)
        {
            imposta(Mathf.Lerp(iniziale, finale, t / durata));
            yield return null;
        }
        imposta(finale);
    }

    /// <summary>
    /// Maps valore from daMin..daMax onto aMin..aMax; limita keeps the result inside aMin..aMax.
    /// </summary>
    public static float Map(float daMin, float daMax, float aMin, float aMax, float valore, bool limita = false)
    {
        float t = (valore - daMin) / (daMax - daMin);
        return limita ? Mathf.Lerp(aMin, aMax, t) : Mathf.LerpUnclamped(aMin, aMax, t);
    }

    /// <summary> Keeps one of clip playing on sorgente: a new one at random when it stops. </summary>
    public static void SuonaClipInArray(AudioClip[] clip, AudioSource sorgente)
    {
        if (!sorgente.isPlaying)
        {
            sorgente.clip = clip[UnityEngine.Random.Range(0, clip.Length)];
            sorgente.Play();
        }
    }

    /// <summary> Plays one of clip at random over whatever sorgente is playing. </summary>
    public static void PlayUI(AudioClip[] clip, AudioSource sorgente)
    {
        sorgente.PlayOneShot(clip[UnityEngine.Random.Range(0, clip.Length)]);
    }

    /// <summary> A tween of tempo seconds that runs azione on every step. </summary>
    public static Tween tweenStart(float tempo, Action azione)
    {
        return LorrariaTween.Valore(LorrariaTween.instance.gameObject, 0f, 1f, tempo).SetOnUpdate(azione);
    }

    /// <summary> Runs azione once, secondi seconds from now. </summary>
    public static Tween setTimeout(Action azione, float secondi)
    {
        return LorrariaTween.DelayedCall(LorrariaTween.instance.gameObject, azione, secondi);
    }

    /// <summary>
    /// The paper shredder's sheet bends on a paraboloid around posizione, deeper with progresso; its
    /// shaders read these globals.
    /// </summary>
    public static void ParaboloidePaperShred(float profondita, Vector3 posizione, float progresso)
    {
        Shader.SetGlobalVector("_CentroParaboloide", new Vector4(posizione.x, posizione.y, profondita, progresso));
    }

    /// <summary> How far the sheet foglio has gone into the shredder, for its material. </summary>
    public static void setMaterialProgress(float progresso, int foglio)
    {
        Shader.SetGlobalFloat("_ProgressoFoglio", progresso);
        Shader.SetGlobalInt("_FoglioCorrente", foglio);
    }

    /// <summary> The shredder shaders' world globals, set every frame so no shader has to include them. </summary>
    public static void setMaterialWorldsDeclaration()
    {
        Shader.SetGlobalFloat("_TempoPaperShred", Time.time);
    }

    /// <summary> The shredder shaders' frame time. </summary>
    public static void LateUpdate(float deltaTime)
    {
        Shader.SetGlobalFloat("_DeltaTimePaperShred", deltaTime);
    }

    /// <summary> The height the bin's paper is cut off at, for its shader. </summary>
    public static void setCutoffHeightReal(float altezza)
    {
        Shader.SetGlobalFloat("_CutoffHeight", altezza);
    }

    /// <summary> Shrinks oggetto to nothing in tempo seconds, then turns it off. </summary>
    public static void DisableObjToPaper(Transform oggetto, float tempo)
    {
        LorrariaTween.Valore(oggetto.gameObject, 1f, 0f, tempo)
            .SetOnUpdate((float scala) => oggetto.localScale = Vector3.one * scala)
            .SetOnComplete(() => oggetto.gameObject.SetActive(false));
    }
}
