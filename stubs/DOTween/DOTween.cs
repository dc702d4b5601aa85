// Stand-in for DOTween's static DOTween class, and the runner that advances the tweens once a frame with Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // The running tweens that are not inside a sequence, in creation order.
        static readonly List<Tween> active = new List<Tween>();
        static bool ticking;

#pragma warning disable CA2255 // the stand-in hooks its reset into the host's once, as the assembly loads
        [ModuleInitializer]
        internal static void HookReset() => StandIn.Host.Resetting += () => { active.Clear(); ticking = false; };
#pragma warning restore CA2255

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new ValueTweener<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b));

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Add(new ValueTweener<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b));

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));

        // A virtual tween: no property, only the setter called with the values from startValue to endValue.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Add(new ValueTweener<float>(setter, startValue, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b));

        public static Sequence Sequence() => Add(new Sequence());

        // Kills the tweens whose id or target is targetOrId (completing them first if complete); answers how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = active.Where(t => !t.killed && Matches(t, targetOrId)).ToList();
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) =>
            active.Any(t => !t.killed && !t.completed && Matches(t, targetOrId));

        // The tweens with that target, or null if there are none.
        public static List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            var found = active.Where(t => !t.killed && !t.completed && target != null && ReferenceEquals(t.target, target)).ToList();
            return found.Count > 0 ? found : null;
        }

        static bool Matches(Tween t, object targetOrId) =>
            targetOrId != null && (ReferenceEquals(t.target, targetOrId) || ReferenceEquals(t.id, targetOrId) || (t.id != null && t.id.Equals(targetOrId)));

        internal static T Add<T>(T tween) where T : Tween
        {
            tween.createdFrame = Time.frameCount;
            active.Add(tween);
            if (!ticking)
            {
                ticking = true;
                StandIn.FramePump.EveryFrame(Tick);
            }
            return tween;
        }

        internal static void Detach(Tween tween) => active.Remove(tween);

        // A tween starts moving on the frame after the one that created it.
        static bool Tick()
        {
            foreach (var t in active.ToList())
            {
                if (t.killed || t.createdFrame == Time.frameCount) continue;
                if (t.TargetGone) { t.Kill(); continue; }
                try { t.Goto(t.elapsed + Time.deltaTime); }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e);
                    t.Kill();
                }
                if (t.completed) t.Kill();
            }
            ticking = active.Count > 0;
            return ticking;
        }
    }
}
