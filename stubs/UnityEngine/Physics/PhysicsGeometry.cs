// The geometry behind the stand-in's Physics and Physics2D queries: boxes, spheres and 2D outlines against rays and areas.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PhysicsGeometry
    {
        internal static bool Invertible(Matrix4x4 m) => Mathf.Abs(m.determinant) > 1e-12f;

        /// World axis-aligned bounds of a local box under a transform matrix.
        internal static Bounds TransformBox(Matrix4x4 m, Vector3 center, Vector3 size)
        {
            var h = size * 0.5f;
            var b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return b;
        }

        /// Slab test of a ray against an axis-aligned box: entry distance and the face hit; false when missed or started inside.
        internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float maxDistance, out float distance, out int axis, out float side)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            distance = 0f; axis = 0; side = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1f; }
                if (t1 > tMin) { tMin = t1; axis = i; side = s; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (tMin < 0f || tMin > maxDistance || float.IsNegativeInfinity(tMin)) return false;
            distance = tMin;
            return true;
        }

        internal static bool RayAabb(Bounds b, Vector3 o, Vector3 d, float maxDistance, out float distance, out Vector3 normal)
        {
            normal = Vector3.zero;
            if (!RayBox(o, d, b.min, b.max, maxDistance, out distance, out int axis, out float side)) return false;
            normal[axis] = side;
            return true;
        }

        /// A ray against a box given in the local space of a transform matrix (an oriented box in the world).
        internal static bool RayOrientedBox(Matrix4x4 m, Vector3 center, Vector3 size, Vector3 o, Vector3 d, float maxDistance, out float distance, out Vector3 normal)
        {
            if (!Invertible(m)) return RayAabb(TransformBox(m, center, size), o, d, maxDistance, out distance, out normal);
            var inv = m.inverse;
            // An affine map keeps the ray's parameter, so local distances are world distances along the unit world direction.
            var lo = inv.MultiplyPoint3x4(o);
            var ld = inv.MultiplyVector(d);
            var h = size * 0.5f;
            normal = Vector3.zero;
            if (!RayBox(lo, ld, center - h, center + h, maxDistance, out distance, out int axis, out float side)) return false;
            normal = (new Vector3(inv[axis, 0], inv[axis, 1], inv[axis, 2]) * side).normalized;
            return true;
        }

        internal static bool RaySphere(Vector3 c, float r, Vector3 o, Vector3 d, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            var oc = o - c;
            float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r;
            if (cc <= 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - Mathf.Sqrt(disc);
            if (t < 0f || t > maxDistance) return false;
            distance = t;
            normal = (o + d * t - c).normalized;
            return true;
        }

        // ---- 2D: outlines in the XY plane ----

        internal static bool PointInPolygon(Vector2 p, IList<Vector2> poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                Vector2 a = poly[i], b = poly[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }

        internal static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            var ab = b - a;
            float len = ab.sqrMagnitude;
            if (len < 1e-12f) return a;
            float t = Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
            return a + ab * t;
        }

        /// Ray (unit direction) against a segment: distance along the ray and the segment's normal facing the ray.
        internal static bool RaySegment(Vector2 o, Vector2 d, Vector2 a, Vector2 b, out float distance, out Vector2 normal)
        {
            distance = 0f; normal = Vector2.zero;
            var e = b - a;
            float den = d.x * e.y - d.y * e.x;
            if (Mathf.Abs(den) < 1e-12f) return false;
            var ao = a - o;
            float t = (ao.x * e.y - ao.y * e.x) / den;
            float u = (ao.x * d.y - ao.y * d.x) / den;
            if (t < 0f || u < 0f || u > 1f) return false;
            distance = t;
            normal = new Vector2(-e.y, e.x).normalized;
            if (Vector2.Dot(normal, d) > 0f) normal = -normal;
            return true;
        }

        internal static bool RayCircle(Vector2 c, float r, Vector2 o, Vector2 d, out float distance, out Vector2 normal)
        {
            distance = 0f; normal = Vector2.zero;
            var oc = o - c;
            float b = Vector2.Dot(oc, d), cc = oc.sqrMagnitude - r * r;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - Mathf.Sqrt(disc);
            if (t < 0f) return false;
            distance = t;
            normal = (o + d * t - c).normalized;
            return true;
        }
    }
}
