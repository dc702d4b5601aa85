using UnityEngine;

/// <summary>
/// Small geometry helpers of the toys.
/// </summary>
public static class GeometryUtility
{
    /// <summary>
    /// The area of the triangle with corners a, b and c.
    /// </summary>
    public static float Area(Vector3 a, Vector3 b, Vector3 c)
    {
        return Vector3.Cross(b - a, c - a).magnitude / 2f;
    }
}
