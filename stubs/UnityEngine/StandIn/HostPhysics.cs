// The host's side of physics: collision and trigger messages (3D and 2D) sent as the physics engine would send them, and the project's layer names.
using System;
using UnityEngine;

namespace StandIn
{
    public static partial class Host
    {
        /// Names a layer for LayerMask.NameToLayer, LayerToName and GetMask, as the project's tag manager does.
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException(nameof(layer));
            LayerMask.names[layer] = name;
        }

        static T ColliderOf<T>(GameObject go, string what) where T : Component
        {
            if (go == null) throw new ArgumentNullException(what);
            var c = go.GetComponent<T>() ?? go.GetComponentInChildren<T>(true);
            if (c == null) throw new ArgumentException(go.name + " has no " + typeof(T).Name, what);
            return c;
        }

        static float ReducedMass(float ma, float mb) => ma > 0f && mb > 0f ? ma * mb / (ma + mb) : ma > 0f ? ma : mb > 0f ? mb : 1f;

        static Vector3 Away(Vector3 from, Vector3 to, Vector3 fallback)
        {
            var d = to - from;
            if (d.sqrMagnitude > 1e-12f) return d.normalized;
            return fallback.sqrMagnitude > 1e-12f ? fallback.normalized : Vector3.up;
        }

        /// Sends OnCollision{phase}(Collision) to a's scripts about b and to b's scripts about a. relativeVelocity is what a
        /// sees (b sees its opposite); point is the contact, or where b's collider is nearest to a when left default.
        /// The impulse is the relative velocity times the pair's reduced mass (the rigidbodies' masses).
        public static void Collide(GameObject a, GameObject b, string phase = "Enter", Vector3 relativeVelocity = default, Vector3 point = default)
        {
            var ca = ColliderOf<Collider>(a, nameof(a));
            var cb = ColliderOf<Collider>(b, nameof(b));
            Rigidbody ra = ca.attachedRigidbody, rb = cb.attachedRigidbody;
            Vector3 pa = ca.WorldBounds().center, pb = cb.WorldBounds().center;
            var p = point == default ? cb.ClosestPointWorld(pa) : point;
            var impulse = relativeVelocity * ReducedMass(ra != null ? ra.mass : 0f, rb != null ? rb.mass : 0f);
            var na = Away(p, pa, pa - pb);
            var forA = new Collision(cb, rb, relativeVelocity, impulse, new[] { new ContactPoint(ca, cb, p, na, impulse) });
            var forB = new Collision(ca, ra, -relativeVelocity, -impulse, new[] { new ContactPoint(cb, ca, p, Away(p, pb, pb - pa), -impulse) });
            Messages.Send(a, "OnCollision" + phase, forA);
            Messages.Send(b, "OnCollision" + phase, forB);
        }

        /// Sends OnTrigger{phase}(Collider) to a's scripts with b's collider and to b's scripts with a's collider.
        public static void Trigger(GameObject a, GameObject b, string phase = "Enter")
        {
            var ca = ColliderOf<Collider>(a, nameof(a));
            var cb = ColliderOf<Collider>(b, nameof(b));
            Messages.Send(a, "OnTrigger" + phase, cb);
            Messages.Send(b, "OnTrigger" + phase, ca);
        }

        /// Sends OnCollision{phase}2D(Collision2D) to a's scripts about b and to b's scripts about a, as Collide does in 3D.
        public static void Collide2D(GameObject a, GameObject b, string phase = "Enter", Vector2 relativeVelocity = default, Vector2 point = default)
        {
            var ca = ColliderOf<Collider2D>(a, nameof(a));
            var cb = ColliderOf<Collider2D>(b, nameof(b));
            Rigidbody2D ra = ca.attachedRigidbody, rb = cb.attachedRigidbody;
            Vector2 pa = ca.WorldBounds().center, pb = cb.WorldBounds().center;
            Vector2 p = point;
            if (point == default)
            {
                float d = cb.DistanceToOutline(pa);
                var toward = pa - pb;
                p = cb.ContainsPoint(pa) || toward.sqrMagnitude < 1e-12f ? pb : pa - toward.normalized * d;
            }
            float impulse = relativeVelocity.magnitude * ReducedMass(ra != null ? ra.mass : 0f, rb != null ? rb.mass : 0f);
            Vector2 na = Away(p, pa, pa - pb), nb = Away(p, pb, pb - pa);
            var forA = new Collision2D(cb, ca, relativeVelocity, new[] { new ContactPoint2D(cb, ca, p, na, relativeVelocity, impulse) });
            var forB = new Collision2D(ca, cb, -relativeVelocity, new[] { new ContactPoint2D(ca, cb, p, nb, -relativeVelocity, impulse) });
            Messages.Send(a, "OnCollision" + phase + "2D", forA);
            Messages.Send(b, "OnCollision" + phase + "2D", forB);
        }

        /// Sends OnTrigger{phase}2D(Collider2D) to a's scripts with b's collider and to b's scripts with a's collider.
        public static void Trigger2D(GameObject a, GameObject b, string phase = "Enter")
        {
            var ca = ColliderOf<Collider2D>(a, nameof(a));
            var cb = ColliderOf<Collider2D>(b, nameof(b));
            Messages.Send(a, "OnTrigger" + phase + "2D", cb);
            Messages.Send(b, "OnTrigger" + phase + "2D", ca);
        }
    }
}
