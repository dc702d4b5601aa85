using UnityEngine;

/// <summary>
/// The ping-pong ball's tween curves: Parabola eases as t², the fall of a thrown ball.
/// </summary>
public static class TipoTween
{
    public static AnimationCurve Parabola => new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));

    /// <summary>
    /// The point of the Bézier curve on the five points at t eased by the curve: t 0 gives a, t 1
    /// gives e.
    /// </summary>
    public static Vector3 GetInVector3(this AnimationCurve curva, Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, float t)
    {
        float p = curva.Evaluate(t);
        float q = 1f - p;
        return q * q * q * q * a + 4f * q * q * q * p * b + 6f * q * q * p * p * c + 4f * q * p * p * p * d + p * p * p * p * e;
    }
}
