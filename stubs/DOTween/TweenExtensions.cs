// Stand-in for DOTween's settings, callbacks and controls of a tween (TweenSettingsExtensions, TweenExtensions).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease; t.curve = null;
            return t;
        }

        // The overshoot of the Back eases, or the amplitude of the Elastic ones.
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease; t.curve = null; t.overshoot = overshoot;
            return t;
        }

        // A null curve leaves the ease as it was.
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (animCurve != null) t.curve = animCurve;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started) t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (!t.started) t.isRelative = isRelative;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        // Stops the tween for good; with complete, it first jumps to its end (calling OnComplete). Tweens inside a sequence go with their sequence.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.parent != null) return;
            if (complete) t.GotoEnd();
            t.killed = true;
            (t as Sequence)?.KillItems();
            DOTween.Detach(t);
        }

        // Jumps to the end (starting the tween if it had not started) and calls OnComplete; the tween is then killed.
        public static void Complete(this Tween t)
        {
            if (t == null || t.killed || t.parent != null) return;
            t.GotoEnd();
            t.Kill();
        }
    }
}
