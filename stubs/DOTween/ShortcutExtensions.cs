// Stand-in for DOTween's shortcut tweens on Unity objects (ShortcutExtensions, ShortcutExtensions46): each tween targets the object it was called on.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            Float(target, () => target.localPosition.z, z => { var p = target.localPosition; p.z = snapping ? MathF.Round(z) : z; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        // Euler angles: Fast turns each axis the short way (never beyond 360°), FastBeyond360 goes the whole way given.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new ValueTweener<Vector3>(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
            // Any mode but Fast tweens straight to the given angles; DOTween's WorldAxisAdd and
            // LocalAxisAdd add the rotation to the current one instead.
            if (mode == RotateMode.Fast)
                t.adjustEnd = (from, to) => from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
            return Shortcut(target, t);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration, bool snapping = false) =>
            Shortcut(target, new ValueTweener<Quaternion>(() => target.localRotation, q => target.localRotation = q, endValue, duration, Quaternion.SlerpUnclamped, (a, b) => a * b));

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Shortcut(target, new ValueTweener<Vector2>(() => target.anchoredPosition, v => target.anchoredPosition = snapping ? new Vector2(MathF.Round(v.x), MathF.Round(v.y)) : v,
                endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b));

        public static Tweener DOColor(this Camera target, Color endValue, float duration) =>
            Shortcut(target, new ValueTweener<Color>(() => target.backgroundColor, c => target.backgroundColor = c, endValue, duration, Color.LerpUnclamped, (a, b) => a + b));

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            Float(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);

        // Kills the tweens that target this component; answers how many.
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        static Tweener Vector(UnityEngine.Object target, DOGetter<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping) =>
            Shortcut(target, new ValueTweener<Vector3>(get, v => set(snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v),
                endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));

        static Tweener Float(UnityEngine.Object target, DOGetter<float> get, DOSetter<float> set, float endValue, float duration) =>
            Shortcut(target, new ValueTweener<float>(get, set, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b));

        static Tweener Shortcut(UnityEngine.Object target, Tweener tween)
        {
            tween.target = target;
            return DOTween.Add(tween);
        }
    }
}
