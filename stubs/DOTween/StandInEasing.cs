// The easing curves (Robert Penner's equations) that the DOTween, LeanTween and iTween stand-ins share: each maps 0..1 to an eased 0..1.
using System;

namespace StandIn
{
    internal static class Easing
    {
        const float HalfPi = MathF.PI / 2f, TwoPi = MathF.PI * 2f;

        internal static float InSine(float t) => 1f - MathF.Cos(t * HalfPi);
        internal static float OutSine(float t) => MathF.Sin(t * HalfPi);
        internal static float InOutSine(float t) => -0.5f * (MathF.Cos(MathF.PI * t) - 1f);

        // Quad, Cubic, Quart and Quint are the powers 2 to 5.
        internal static float InPower(float t, int n) => MathF.Pow(t, n);
        internal static float OutPower(float t, int n) => 1f - MathF.Pow(1f - t, n);
        internal static float InOutPower(float t, int n) => t < 0.5f ? MathF.Pow(2f * t, n) / 2f : 1f - MathF.Pow(2f - 2f * t, n) / 2f;

        internal static float InExpo(float t) => t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
        internal static float OutExpo(float t) => t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
        internal static float InOutExpo(float t) =>
            t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - MathF.Pow(2f, 10f - 20f * t)) / 2f;

        /// <summary>
        /// Clamping under the root keeps the Circ curves finite outside 0..1, where Penner's
        /// formulas give NaN.
        /// </summary>
        internal static float InCirc(float t) => 1f - MathF.Sqrt(MathF.Max(0f, 1f - t * t));
        internal static float OutCirc(float t) => MathF.Sqrt(MathF.Max(0f, 1f - (t - 1f) * (t - 1f)));
        internal static float InOutCirc(float t) => t < 0.5f ? InCirc(2f * t) / 2f : (1f + OutCirc(2f * t - 1f)) / 2f;

        // s is the overshoot (1.70158 for the usual 10% overshoot).
        internal static float InBack(float t, float s) => t * t * ((s + 1f) * t - s);
        internal static float OutBack(float t, float s) { t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; }
        internal static float InOutBack(float t, float s)
        {
            s *= 1.525f;
            t *= 2f;
            if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
            t -= 2f;
            return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
        }

        internal static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
        internal static float InBounce(float t) => 1f - OutBounce(1f - t);
        internal static float InOutBounce(float t) => t < 0.5f ? InBounce(2f * t) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;

        // a is the amplitude (at least 1), p the period (0: the usual 0.3, 0.45 for InOut).
        internal static float InElastic(float t, float a = 1f, float p = 0f)
        {
            if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
            if (p <= 0f) p = 0.3f;
            float s = Phase(ref a, p);
            t -= 1f;
            return -(a * MathF.Pow(2f, 10f * t) * MathF.Sin((t - s) * TwoPi / p));
        }
        internal static float OutElastic(float t, float a = 1f, float p = 0f)
        {
            if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
            if (p <= 0f) p = 0.3f;
            float s = Phase(ref a, p);
            return a * MathF.Pow(2f, -10f * t) * MathF.Sin((t - s) * TwoPi / p) + 1f;
        }
        internal static float InOutElastic(float t, float a = 1f, float p = 0f)
        {
            if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
            if (p <= 0f) p = 0.45f;
            float s = Phase(ref a, p);
            t = 2f * t - 1f;
            if (t < 0f) return -0.5f * (a * MathF.Pow(2f, 10f * t) * MathF.Sin((t - s) * TwoPi / p));
            return 0.5f * a * MathF.Pow(2f, -10f * t) * MathF.Sin((t - s) * TwoPi / p) + 1f;
        }

        static float Phase(ref float a, float p)
        {
            if (a < 1f) { a = 1f; return p / 4f; }
            return p / TwoPi * MathF.Asin(1f / a);
        }
    }
}
