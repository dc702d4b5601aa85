// Stand-in for SplineMesh's CubicBezierCurve, internal: the cubic Bézier between two nodes, its length, and locations by time and by distance.
using UnityEngine;

namespace SplineMesh
{
    internal sealed class CubicBezierCurve
    {
        const int Steps = 30;
        readonly Vector3 p0, p1, p2, p3;
        // cumulative[i]: length of the curve from t = 0 to t = i / Steps, measured on the polyline through the samples.
        readonly float[] cumulative = new float[Steps + 1];

        public float Length => cumulative[Steps];

        public CubicBezierCurve(SplineNode n1, SplineNode n2)
        {
            p0 = n1.Position;
            p1 = n1.Direction;
            // The handle entering n2 mirrors its direction handle through its position.
            p2 = 2f * n2.Position - n2.Direction;
            p3 = n2.Position;
            Vector3 previous = p0;
            for (int i = 1; i <= Steps; i++)
            {
                Vector3 point = GetLocation((float)i / Steps);
                cumulative[i] = cumulative[i - 1] + Vector3.Distance(previous, point);
                previous = point;
            }
        }

        public Vector3 GetLocation(float t)
        {
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
        }

        // d is clamped to [0, Length].
        public Vector3 GetLocationAtDistance(float d)
        {
            if (d <= 0f) return p0;
            if (d >= Length) return p3;
            int i = 1;
            while (cumulative[i] < d) i++;
            float span = cumulative[i] - cumulative[i - 1];
            float f = span > 0f ? (d - cumulative[i - 1]) / span : 0f;
            return GetLocation((i - 1 + f) / Steps);
        }
    }
}
