/*
 * Plays Animator states by layer and state name and offers coroutines that wait on their progress.
 * Names resolve through GetLayerIndex and GetStateNameHash, which fall back to the base layer on a
 * failed lookup, and Play starts the state by its full-path hash. The wait coroutines poll
 * GetCurrentAnimatorStateInfo at each end of frame and compare its fullPathHash with that hash. So
 * the started wait must run after Play and before the finished wait, as PlayUntilFinishedCo does.
 */
using System.Collections;
using UnityEngine;

namespace CalveNor.Shared.Utils
{
    public class AnimatorUtil
    {
        /// <summary>
        /// Layer name used as the fallback in both lookups; a failed lookup of this name itself is
        /// not logged.
        /// </summary>
        public const string BASE_LAYER = "Base Layer";

        public static int GetLayerIndex(Animator animator, string layerName)
        {
            var layerIndex = animator.GetLayerIndex(layerName);
            // A negative index means the layer name is unknown, so the base layer's index is
            // returned instead.
            if (layerIndex < 0)
            {
                if (layerName != BASE_LAYER)
                {
                    Debug.LogErrorFormat("GetLayerIndex LayerName not found. {0}", layerName);
                }
                layerIndex = animator.GetLayerIndex(BASE_LAYER);
            }

            return layerIndex;
        }

        public static int GetStateNameHash(Animator animator, int layerIndex, string stateName)
        {
            var layerName = animator.GetLayerName(layerIndex);

            // The full path is "Layer.State": layer "Base Layer" with state "Idle" hashes "Base
            // Layer.Idle", the form compared with fullPathHash in the wait coroutines.
            int nameHash = UnityEngine.Animator.StringToHash(string.Format("{0}.{1}", layerName, stateName));
            if (nameHash == 0)
            {
                if (layerName != BASE_LAYER)
                {
                    Debug.LogErrorFormat("GetStateNameHash StateName not found. {0}->{1}", layerName, stateName);
                }
                nameHash = UnityEngine.Animator.StringToHash(string.Format("{0}.{1}", BASE_LAYER, stateName));
            }

            return nameHash;
        }

        public static void Play(Animator animator, string layerName, string stateName, float startAt = 0.0f)
        {
            var layerIndex = GetLayerIndex(animator, layerName);
            int nameHash = GetStateNameHash(animator, layerIndex, stateName);
            animator.Play(nameHash, layerIndex, startAt);
        }

        public static IEnumerator PlayUntilFinishedCo(Animator animator, string layerName, string stateName, float startAt = 0.0f)
        {
            Play(animator, layerName, stateName, startAt);

            // Play takes effect on a later update, so waiting for the state to start first keeps
            // the finished wait from ending at once on the previous state.
            yield return WaitUntilStartedCo(animator, layerName, stateName);
            yield return WaitUntilFinishedCo(animator, layerName, stateName);
        }

        public static IEnumerator WaitUntilStartedCo(Animator animator, string layerName, string stateName)
        {
            // Takes the layer index directly, without the base-layer fallback that Play uses.
            var layerIndex = animator.GetLayerIndex(layerName);
            int nameHash = GetStateNameHash(animator, layerIndex, stateName);
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            // Polls with no time limit until the played state becomes current on the layer.
            while (stateInfo.fullPathHash != nameHash)
            {
                yield return new WaitForEndOfFrame();

                stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            }
        }

        public static IEnumerator WaitUntilFinishedCo(Animator animator, string layerName, string stateName)
        {
            var layerIndex = animator.GetLayerIndex(layerName);
            int nameHash = GetStateNameHash(animator, layerIndex, stateName);
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            while (stateInfo.fullPathHash == nameHash)
            {
                yield return new WaitForEndOfFrame();

                // Reads the info sampled before the yield, so the wait ends one frame after
                // normalizedTime reaches 1, or as soon as the layer leaves the state.
                if (stateInfo.normalizedTime >= 1)
                    yield break;

                stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            }
        }

        public static IEnumerator PlayPreLastFrameCo(Animator animator, string layerName, string stateName)
        {
            Play(animator, layerName, stateName);
            yield return WaitPreLastFrameCo(animator, layerName, stateName);
        }

        public static IEnumerator WaitPreLastFrameCo(Animator animator, string layerName, string stateName)
        {
            var layerIndex = GetLayerIndex(animator, layerName);
            int nameHash = GetStateNameHash(animator, layerIndex, stateName);

            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            float prevNormalizedTime = 0;
            while (stateInfo.fullPathHash == nameHash)
            {
                yield return new WaitForEndOfFrame();

                // Ends in the last tenth of the first pass: at 0.93 with the prior frame's 0.85,
                // Floor(1.03) is 1 and Floor(0.85) is 0.
                if (Mathf.Floor(stateInfo.normalizedTime + 0.1f) == 1f && Mathf.Floor(prevNormalizedTime) == 0f)
                    yield break;

                prevNormalizedTime = stateInfo.normalizedTime;

                stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            }
        }
    }
}
