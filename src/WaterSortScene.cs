using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The water-sort game's scene helpers that the paper shredder uses.
/// </summary>
public static class WaterSortScene
{
    /// <summary> Coroutine that waits secondi, then runs azione. </summary>
    public static IEnumerator ExecuteAfterSeconds(float secondi, Action azione)
    {
        yield return new WaitForSeconds(secondi);
        azione();
    }
}
