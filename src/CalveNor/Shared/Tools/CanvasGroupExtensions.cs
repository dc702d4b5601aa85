/*
 * Fades a CanvasGroup's alpha as a coroutine, yielding once per frame, and ends exactly on the
 * target.
 */
using System.Collections;
using UnityEngine;

namespace CalveNor.Shared.Tools
{
    internal static class CanvasGroupExtensions
    {
        /// <summary>
        /// Fades the group's alpha to the target over duration seconds.
        /// </summary>
        internal static IEnumerator AlphaTo(this CanvasGroup canvasGroup, float alpha, float duration)
        {
            var from = canvasGroup.alpha;
            // With a duration of zero or less the loop is skipped and alpha jumps to the target.
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                canvasGroup.alpha = Mathf.Lerp(from, alpha, t / duration);
                yield return null;
            }
            // The loop stops short of t reaching duration, so this lands the exact target.
            canvasGroup.alpha = alpha;
        }
    }
}
