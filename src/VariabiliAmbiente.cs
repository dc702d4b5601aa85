using UnityEngine;

/// <summary>
/// The clamps the game's components apply to their settings and measured values.
/// </summary>
public static class VariabiliAmbiente
{
    public static float Clamp(float valore, float minimo, float massimo) => Mathf.Clamp(valore, minimo, massimo);

    public static float Clamp01(float valore) => Mathf.Clamp01(valore);

    public static float ClampMin(float valore, float minimo = 0f) => Mathf.Max(valore, minimo);

    public static float ClampMax(float valore, float massimo = 1f) => Mathf.Min(valore, massimo);

    /// <summary>
    /// A speed is never negative.
    /// </summary>
    public static float ClampVelocitaPositiva(float velocita) => Mathf.Max(velocita, 0f);

    /// <summary>
    /// A direction setting as a sign: 1 (along the movement) stays 1, 2 (against it) or any
    /// negative value gives -1.
    /// </summary>
    public static float ClampSegno(float direzione) => direzione < 0f || direzione >= 2f ? -1f : 1f;
}
