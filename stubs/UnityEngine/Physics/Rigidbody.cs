// Stand-in for UnityEngine.Rigidbody and Rigidbody2D: plain state; forces change the stored velocity (Unity's ForceMode rules), nothing is integrated; position and rotation are the transform's.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
    }
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum RigidbodySleepMode2D { NeverSleep = 0, StartAwake = 1, StartAsleep = 2 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum RigidbodyInterpolation2D { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }
    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }

    public class Rigidbody : Component
    {
        bool m_Sleeping;
        Vector3 m_Velocity, m_AngularVelocity;

        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }
        public Vector3 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping = false; } }
        public Vector3 angularVelocity { get => m_AngularVelocity; set { m_AngularVelocity = value; m_Sleeping = false; } }
        /// <summary>
        /// Stays zero until set, and inertiaTensor stays (1, 1, 1), unlike Unity, which derives
        /// both from the attached colliders unless they are set explicitly.
        /// </summary>
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);
        public Vector3 inertiaTensor { get; set; } = Vector3.one;
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public bool detectCollisions { get; set; } = true;
        public float maxAngularVelocity { get; set; } = 7f;
        public float maxDepenetrationVelocity { get; set; } = 1e32f;
        public float sleepThreshold { get; set; } = 0.005f;
        public int solverIterations { get; set; } = 6;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// Sets the transform at once, unlike Unity, where MovePosition and MoveRotation move the
        /// body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        public void Sleep() { m_Sleeping = true; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() => m_Sleeping;

        static Vector3 Change(Vector3 amount, ForceMode mode, Vector3 mass)
        {
            switch (mode)
            {
                case ForceMode.Force: return Div(amount, mass) * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse: return Div(amount, mass);
                default: return amount;
            }
        }
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        static Vector3 Keep(Vector3 v, RigidbodyConstraints c, RigidbodyConstraints fx, RigidbodyConstraints fy, RigidbodyConstraints fz) =>
            new Vector3((c & fx) != 0 ? 0f : v.x, (c & fy) != 0 ? 0f : v.y, (c & fz) != 0 ? 0f : v.z);

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            m_Velocity += Keep(Change(force, mode, Vector3.one * mass), constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
            m_Sleeping = false;
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force) => AddForce(transform.TransformDirection(force), ForceMode.Force);
        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.TransformDirection(force), mode);

        /// Torque changes the stored angular velocity through inertiaTensor (1, 1, 1 unless set), clamped to maxAngularVelocity.
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            // Divides each world-space component by inertiaTensor as it stands and ignores the
            // body's rotation, whereas Unity applies the tensor in the body's own frame.
            var w = m_AngularVelocity + Keep(Change(torque, mode, inertiaTensor), constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            m_AngularVelocity = Vector3.ClampMagnitude(w, Mathf.Max(0f, maxAngularVelocity));
            m_Sleeping = false;
        }
        public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z), ForceMode.Force);
        public void AddTorque(float x, float y, float z, ForceMode mode) => AddTorque(new Vector3(x, y, z), mode);
        public void AddRelativeTorque(Vector3 torque) => AddTorque(transform.TransformDirection(torque), ForceMode.Force);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => AddTorque(transform.TransformDirection(torque), mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForceAtPosition(force, position, ForceMode.Force);
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        /// Unity's rule: a force along the line from the explosion (lowered by upwardsModifier) to the body, fading to 0 at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) =>
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) =>
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var center = worldCenterOfMass;
            var origin = explosionPosition - Vector3.up * upwardsModifier;
            var delta = center - origin;
            float dist = delta.magnitude;
            // Distance is measured to worldCenterOfMass, whereas Unity measures it to the closest
            // point on the body's colliders.
            if (explosionRadius > 0f && Vector3.Distance(center, explosionPosition) > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - Mathf.Clamp01(Vector3.Distance(center, explosionPosition) / explosionRadius) : 1f;
            var dir = dist > 1e-6f ? delta / dist : Vector3.up;
            AddForce(dir * (explosionForce * falloff), mode);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) => m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass);
        public void ResetCenterOfMass() => centerOfMass = Vector3.zero;
        public void ResetInertiaTensor() => inertiaTensor = Vector3.one;
    }

    public class Rigidbody2D : Component
    {
        bool m_Sleeping;
        Vector2 m_Velocity;
        float m_AngularVelocity;
        RigidbodyType2D m_BodyType;

        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float gravityScale { get; set; } = 1f;
        public RigidbodyType2D bodyType { get => m_BodyType; set => m_BodyType = value; }
        public bool isKinematic { get => m_BodyType == RigidbodyType2D.Kinematic; set => m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public bool simulated { get; set; } = true;
        /// <summary>
        /// Has no effect here, so mass stays at whatever was set, unlike Unity, which computes mass
        /// from the colliders when this is on.
        /// </summary>
        public bool useAutoMass { get; set; }
        public RigidbodySleepMode2D sleepMode { get; set; } = RigidbodySleepMode2D.StartAwake;
        public RigidbodyInterpolation2D interpolation { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
            set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
        }
        public Vector2 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping = false; } }
        /// Degrees per second, as in Unity.
        public float angularVelocity { get => m_AngularVelocity; set { m_AngularVelocity = value; m_Sleeping = false; } }
        /// <summary>
        /// Zero until set, unlike Unity, which computes it from the attached colliders unless set
        /// explicitly.
        /// </summary>
        public Vector2 centerOfMass { get; set; }
        public Vector2 worldCenterOfMass => transform.TransformPoint(centerOfMass);
        /// Rotational inertia (1 unless set); AddTorque divides by it.
        public float inertia { get; set; } = 1f;

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// Rotation about Z in degrees.
        public float rotation
        {
            get => transform.eulerAngles.z;
            set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }
        /// <summary>
        /// Both moves take effect at once, unlike Unity, where they are applied during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
        public void MoveRotation(float angle) => rotation = angle;
        public void MoveRotation(Quaternion rot) => rotation = rot.eulerAngles.z;

        public void Sleep() { m_Sleeping = true; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() => m_Sleeping;
        public bool IsAwake() => !m_Sleeping;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
            var dv = mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) dv.x = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) dv.y = 0f;
            m_Velocity += dv;
            m_Sleeping = false;
        }
        public void AddRelativeForce(Vector2 relativeForce) => AddRelativeForce(relativeForce, ForceMode2D.Force);
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode) => AddForce(transform.TransformDirection(relativeForce), mode);
        public void AddTorque(float torque) => AddTorque(torque, ForceMode2D.Force);
        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic || freezeRotation || inertia <= 0f) return;
            float dw = torque / inertia * Mathf.Rad2Deg;
            m_AngularVelocity += mode == ForceMode2D.Impulse ? dw : dw * Time.fixedDeltaTime;
            m_Sleeping = false;
        }
        public void AddForceAtPosition(Vector2 force, Vector2 position) => AddForceAtPosition(force, position, ForceMode2D.Force);
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
        {
            AddForce(force, mode);
            var r = position - worldCenterOfMass;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }
        public Vector2 GetPointVelocity(Vector2 point)
        {
            var r = point - worldCenterOfMass;
            float w = m_AngularVelocity * Mathf.Deg2Rad;
            return m_Velocity + new Vector2(-w * r.y, w * r.x);
        }
    }
}
