// Stand-in for UnityEngine's query results and collision messages: RaycastHit, RaycastHit2D, ContactPoint(2D), Collision, Collision2D (filled by the physics queries and StandIn.Host).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
        public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public Transform transform
        {
            get
            {
                var body = rigidbody;
                if (body != null) return body.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance) : this()
        {
            m_Collider = collider; this.point = point; this.normal = normal; this.distance = distance;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        public Vector2 centroid { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Collider2D collider => m_Collider;
        public Rigidbody2D rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public Transform transform
        {
            get
            {
                var body = rigidbody;
                if (body != null) return body.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
        public static implicit operator bool(RaycastHit2D hit) => hit.m_Collider != null;
        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance, float fraction) : this()
        {
            m_Collider = collider; this.point = point; centroid = point; this.normal = normal; this.distance = distance; this.fraction = fraction;
        }
    }

    public struct ContactPoint
    {
        internal Collider m_This, m_Other;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public float separation { get; internal set; }
        public Collider thisCollider => m_This;
        public Collider otherCollider => m_Other;
        /// <summary>
        /// Separation is not a parameter, so a contact built here reports 0. In Unity it is the
        /// distance between the colliders at that point, and it is negative when they overlap.
        /// </summary>
        internal ContactPoint(Collider thisCollider, Collider otherCollider, Vector3 point, Vector3 normal, Vector3 impulse) : this()
        {
            m_This = thisCollider; m_Other = otherCollider; this.point = point; this.normal = normal; this.impulse = impulse;
        }
    }

    public struct ContactPoint2D
    {
        internal Collider2D m_Collider, m_OtherCollider;
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public float separation { get; internal set; }
        public float normalImpulse { get; internal set; }
        public float tangentImpulse { get; internal set; }
        public bool enabled { get; set; }
        public Collider2D collider => m_Collider;
        public Collider2D otherCollider => m_OtherCollider;
        public Rigidbody2D rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public Rigidbody2D otherRigidbody => m_OtherCollider != null ? m_OtherCollider.attachedRigidbody : null;
        /// <summary>
        /// Separation and tangentImpulse are not parameters, so a contact built here reports 0 for
        /// both. In Unity they hold the solver's distance between the colliders and its friction
        /// impulse.
        /// </summary>
        internal ContactPoint2D(Collider2D collider, Collider2D otherCollider, Vector2 point, Vector2 normal, Vector2 relativeVelocity, float normalImpulse) : this()
        {
            m_Collider = collider; m_OtherCollider = otherCollider; this.point = point; this.normal = normal;
            this.relativeVelocity = relativeVelocity; this.normalImpulse = normalImpulse; enabled = true;
        }
    }

    public class Collision
    {
        internal Collider m_Collider;
        internal Rigidbody m_Rigidbody;
        internal ContactPoint[] m_Contacts = new ContactPoint[0];

        internal Collision() { }
        internal Collision(Collider collider, Rigidbody rigidbody, Vector3 relativeVelocity, Vector3 impulse, ContactPoint[] contacts)
        {
            m_Collider = collider; m_Rigidbody = rigidbody; this.relativeVelocity = relativeVelocity; this.impulse = impulse;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public Collider collider => m_Collider;
        public Rigidbody rigidbody => m_Rigidbody;
        public Transform transform => m_Rigidbody != null ? m_Rigidbody.transform : m_Collider != null ? m_Collider.transform : null;
        public GameObject gameObject => m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null;
        public ContactPoint[] contacts => (ContactPoint[])m_Contacts.Clone();
        public int contactCount => m_Contacts.Length;
        public ContactPoint GetContact(int index) => m_Contacts[index];
        public int GetContacts(ContactPoint[] contacts)
        {
            int n = System.Math.Min(contacts.Length, m_Contacts.Length);
            for (int i = 0; i < n; i++) contacts[i] = m_Contacts[i];
            return n;
        }
        public int GetContacts(List<ContactPoint> contacts) { contacts.Clear(); contacts.AddRange(m_Contacts); return m_Contacts.Length; }
    }

    public class Collision2D
    {
        internal Collider2D m_Collider, m_OtherCollider;
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];

        internal Collision2D() { }
        internal Collision2D(Collider2D collider, Collider2D otherCollider, Vector2 relativeVelocity, ContactPoint2D[] contacts)
        {
            m_Collider = collider; m_OtherCollider = otherCollider; this.relativeVelocity = relativeVelocity;
            m_Contacts = contacts ?? new ContactPoint2D[0];
        }

        public Vector2 relativeVelocity { get; internal set; }
        public bool enabled { get; set; } = true;
        public Collider2D collider => m_Collider;
        public Collider2D otherCollider => m_OtherCollider;
        public Rigidbody2D rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public Rigidbody2D otherRigidbody => m_OtherCollider != null ? m_OtherCollider.attachedRigidbody : null;
        public Transform transform => rigidbody != null ? rigidbody.transform : m_Collider != null ? m_Collider.transform : null;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null;
        public ContactPoint2D[] contacts => (ContactPoint2D[])m_Contacts.Clone();
        public int contactCount => m_Contacts.Length;
        public ContactPoint2D GetContact(int index) => m_Contacts[index];
        public int GetContacts(ContactPoint2D[] contacts)
        {
            int n = System.Math.Min(contacts.Length, m_Contacts.Length);
            for (int i = 0; i < n; i++) contacts[i] = m_Contacts[i];
            return n;
        }
    }
}
