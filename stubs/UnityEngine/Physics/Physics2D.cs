// Stand-in for UnityEngine.Physics2D: real queries (rays, points, circles, areas) against the XY outlines of active, enabled 2D colliders, without simulation; gravity and settings kept as state.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        static Physics2D() { Host.Resetting += Reset; }
        static void Reset() { gravity = new Vector2(0f, -9.81f); queriesHitTriggers = true; queriesStartInColliders = true; }

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;
        public static void SyncTransforms() { }

        static IEnumerable<Collider2D> Candidates(int layerMask, float minDepth, float maxDepth)
        {
            foreach (var o in Engine.FindObjects(typeof(Collider2D), false))
            {
                var c = (Collider2D)o;
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
                float z = c.Depth;
                if (z < minDepth || z > maxDepth) continue;
                yield return c;
            }
        }

        static List<RaycastHit2D> RayHits(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
        {
            var hits = new List<RaycastHit2D>();
            if (distance < 0f) return hits;
            bool point = direction.sqrMagnitude < 1e-12f;
            var d = point ? Vector2.zero : direction.normalized;
            foreach (var c in Candidates(layerMask, minDepth, maxDepth))
            {
                float t = 0f; Vector2 n = Vector2.zero;
                if (point ? !(queriesStartInColliders && c.ContainsPoint(origin)) : !c.IntersectRay(origin, d, distance, out t, out n)) continue;
                float fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : t / distance;
                hits.Add(new RaycastHit2D(c, origin + d * t, n, t, fraction));
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            var hits = RayHits(origin, direction, distance, layerMask, minDepth, maxDepth);
            return hits.Count > 0 ? hits[0] : default;
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            RayHits(origin, direction, distance, layerMask, minDepth, maxDepth).ToArray();
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask, minDepth, maxDepth);
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            RaycastAll(start, end - start, (end - start).magnitude, layerMask, minDepth, maxDepth);

        /// A 3D ray against the 2D colliders, each in the plane z = its object's z; distance is along the 3D ray.
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            var o = ray.origin; var d = ray.direction;
            foreach (var c in Candidates(layerMask, Mathf.NegativeInfinity, Mathf.Infinity))
            {
                float t;
                if (Mathf.Abs(d.z) < 1e-9f)
                {
                    if (Mathf.Abs(o.z - c.Depth) > 1e-5f || !c.IntersectRay(o, ((Vector2)d).normalized, distance, out t, out _)) continue;
                }
                else
                {
                    t = (c.Depth - o.z) / d.z;
                    if (t < 0f || t > distance || !c.ContainsPoint(o + d * t)) continue;
                }
                var p = o + d * t;
                hits.Add(new RaycastHit2D(c, p, -(Vector2)d, t, float.IsInfinity(distance) ? 0f : t / distance));
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = GetRayIntersectionAll(ray, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            Candidates(layerMask, minDepth, maxDepth).Where(c => c.ContainsPoint(point)).ToArray();
        /// <summary>
        /// This and the other single-result overlap methods return the first collider the object
        /// search yields. Unity instead picks the one with the lowest z when several match.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            OverlapPointAll(point, layerMask, minDepth, maxDepth).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            Candidates(layerMask, minDepth, maxDepth).Where(c => c.OverlapsCircle(point, radius)).ToArray();
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            OverlapCircleAll(point, radius, layerMask, minDepth, maxDepth).FirstOrDefault();

        static bool OverlapsRect(Collider2D c, Vector2 min, Vector2 max)
        {
            var b = c.WorldBounds();
            // Tests the collider's world bounds rather than its outline, so a circle or rotated
            // shape whose bounds touch the area counts as overlapping even where Unity's shape
            // test would not.
            return b.min.x <= max.x && b.max.x >= min.x && b.min.y <= max.y && b.max.y >= min.y;
        }
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            Vector2 min = Vector2.Min(pointA, pointB), max = Vector2.Max(pointA, pointB);
            return Candidates(layerMask, minDepth, maxDepth).Where(c => OverlapsRect(c, min, max)).ToArray();
        }
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            OverlapAreaAll(pointA, pointB, layerMask, minDepth, maxDepth).FirstOrDefault();
        /// The box turned by angle (degrees) is tested by its axis-aligned extent.
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            float a = angle * Mathf.Deg2Rad, cos = Mathf.Abs(Mathf.Cos(a)), sin = Mathf.Abs(Mathf.Sin(a));
            // For example, size (2, 1) at angle 90 gives cos 0 and sin 1, so half is (0.5, 1). At
            // 45 both are about 0.707 and half is about (1.06, 1.06), a larger area than Unity's
            // exact rotated box covers.
            var half = new Vector2(size.x * cos + size.y * sin, size.x * sin + size.y * cos) * 0.5f;
            return OverlapAreaAll(point - half, point + half, layerMask, minDepth, maxDepth);
        }
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity) =>
            OverlapBoxAll(point, size, angle, layerMask, minDepth, maxDepth).FirstOrDefault();
    }
}
