// Stand-in for UnityEngine.Physics: real queries (rays, casts, overlaps) against the shapes of active, enabled colliders, without simulation; gravity and settings kept as state.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        static Physics() { Host.Resetting += Reset; }
        static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); queriesHitTriggers = true; autoSyncTransforms = false; }

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool autoSyncTransforms { get; set; }
        /// Transforms are read when queried, so there is nothing to sync.
        public static void SyncTransforms() { }

        internal static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var o in Engine.FindObjects(typeof(Collider), false))
            {
                var c = (Collider)o;
                if (c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger)) yield return c;
            }
        }

        static List<RaycastHit> RayHits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits;
            var d = direction.normalized;
            foreach (var c in Candidates(layerMask, q))
                if (c.IntersectRay(origin, d, maxDistance, out float t, out Vector3 n)) hits.Add(new RaycastHit(c, origin + d * t, n, t));
            return hits.OrderBy(h => h.distance).ToList();
        }

        static bool First(List<RaycastHit> hits, out RaycastHit hitInfo)
        {
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        // ---- Raycast ----
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RayHits(origin, direction, maxDistance, layerMask, queryTriggerInteraction).Count > 0;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(RayHits(origin, direction, maxDistance, layerMask, queryTriggerInteraction), out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        /// <summary>
        /// Both RaycastAll and RaycastNonAlloc return hits sorted nearest first in this stub, while
        /// Unity leaves the order of their results undefined.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RayHits(origin, direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Fill(RayHits(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction), results);
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Fill(RayHits(origin, direction, maxDistance, layerMask, queryTriggerInteraction), results);

        static int Fill<T>(List<T> found, T[] results)
        {
            int n = System.Math.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = found[i];
            return n;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, queryTriggerInteraction);

        // ---- Casts: the shape swept along the direction; colliders it overlaps at the start are not reported, as in Unity ----
        static List<RaycastHit> Sweep(Vector3 origin, Vector3 direction, float maxDistance, Vector3 halfExtents, float radius, int layerMask, QueryTriggerInteraction q)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits;
            var d = direction.normalized;
            foreach (var c in Candidates(layerMask, q))
            {
                float t; Vector3 n;
                bool hit;
                if (radius > 0f && c is SphereCollider s)
                    hit = PhysicsGeometry.RaySphere(s.WorldCenter, s.WorldRadius + radius, origin, d, maxDistance, out t, out n);
                else
                {
                    // Every box cast, and a sphere cast against any non-sphere collider, widens
                    // the collider's world bounds by the cast shape's axis-aligned half extents
                    // and casts a ray. Unity sweeps the exact shape, so this can report hits near
                    // corners that Unity misses. For example, radius 0.5 cast from (-5,0,0) along
                    // +x against bounds centred at the origin with extents 1 gets extents 1.5 and
                    // hits at distance 3.5.
                    var b = c.WorldBounds();
                    b.extents += halfExtents + Vector3.one * radius;
                    hit = PhysicsGeometry.RayAabb(b, origin, d, maxDistance, out t, out n);
                }
                if (hit) hits.Add(new RaycastHit(c, c.ClosestPointWorld(origin + d * t), n, t));
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        static Vector3 RotatedHalfExtents(Vector3 halfExtents, Quaternion orientation)
        {
            var b = PhysicsGeometry.TransformBox(Matrix4x4.TRS(Vector3.zero, orientation, Vector3.one), Vector3.zero, halfExtents * 2f);
            return b.extents;
        }

        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Sweep(center, direction, maxDistance, RotatedHalfExtents(halfExtents, orientation), 0f, layerMask, queryTriggerInteraction).Count > 0;
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction) =>
            BoxCast(center, halfExtents, direction, Quaternion.identity);
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Sweep(center, direction, maxDistance, RotatedHalfExtents(halfExtents, orientation), 0f, layerMask, queryTriggerInteraction), out hitInfo);
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo) =>
            BoxCast(center, halfExtents, direction, out hitInfo, Quaternion.identity);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Sweep(origin, direction, maxDistance, Vector3.zero, radius, layerMask, queryTriggerInteraction), out hitInfo);
        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Sweep(ray.origin, ray.direction, maxDistance, Vector3.zero, radius, layerMask, queryTriggerInteraction).Count > 0;
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            First(Sweep(ray.origin, ray.direction, maxDistance, Vector3.zero, radius, layerMask, queryTriggerInteraction), out hitInfo);

        // ---- Overlaps ----
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Candidates(layerMask, queryTriggerInteraction).Where(c => (c.ClosestPointWorld(position) - position).sqrMagnitude <= radius * radius).ToArray();
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // OverlapBox turns the query box into its axis-aligned extent and tests collider world
            // bounds against it. Rotated boxes and non-box shapes near the edges are therefore
            // reported where Unity's exact test would not report them. For example, a cube with
            // half extents 0.5 turned 45° about y gets half extents of about 0.707 along x and z.
            var box = new Bounds(center, RotatedHalfExtents(halfExtents, orientation) * 2f);
            return Candidates(layerMask, queryTriggerInteraction).Where(c => c.WorldBounds().Intersects(box)).ToArray();
        }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => OverlapBox(center, halfExtents, Quaternion.identity);
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            OverlapBox(center, halfExtents, orientation, layerMask, queryTriggerInteraction).Length > 0;
    }
}
