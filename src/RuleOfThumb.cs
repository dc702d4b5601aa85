using UnityEngine;

/// <summary>
/// Rough values for effects that only need to look different, not exact.
/// </summary>
public static class RuleOfThumb
{
    /// <summary>
    /// The value give or take a fifth, e.g. 10 becomes something between 8 and 12.
    /// </summary>
    public static float Random(float valore)
    {
        return valore * UnityEngine.Random.Range(0.8f, 1.2f);
    }
}
