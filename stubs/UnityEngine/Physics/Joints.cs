// Stand-in for UnityEngine's joints (Joint, SpringJoint, ConfigurableJoint, Joint2D, AnchoredJoint2D, HingeJoint2D, SpringJoint2D), JointMotor2D and AreaEffector2D: plain state, nothing is simulated.
namespace UnityEngine
{
    [RequireComponent(typeof(Rigidbody))]
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public Vector3 axis { get; set; } = Vector3.right;
        public float breakForce { get; set; } = float.PositiveInfinity;
        public float breakTorque { get; set; } = float.PositiveInfinity;
        public bool enableCollision { get; set; }
        public bool enablePreprocessing { get; set; } = true;
    }

    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;
        public float damper { get; set; } = 0.2f;
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        public float tolerance { get; set; } = 0.025f;
    }

    /// <summary>
    /// In this stub ConfigurableJoint adds no members, unlike Unity, where it carries motion, drive
    /// and limit settings such as xMotion and xDrive.
    /// </summary>
    public class ConfigurableJoint : Joint { }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    [RequireComponent(typeof(Rigidbody2D))]
    public class Joint2D : Behaviour
    {
        public Rigidbody2D attachedRigidbody => gameObject != null ? gameObject.GetComponent<Rigidbody2D>() : null;
        public Rigidbody2D connectedBody { get; set; }
        public bool enableCollision { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
        public float breakTorque { get; set; } = float.PositiveInfinity;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }

    /// <summary>
    /// Unlike Unity's HingeJoint2D, this one has no limits, jointAngle or jointSpeed members, so
    /// useLimits is a flag with nothing to apply.
    /// </summary>
    public class HingeJoint2D : AnchoredJoint2D
    {
        public bool useMotor { get; set; }
        public bool useLimits { get; set; }
        public JointMotor2D motor { get; set; } = new JointMotor2D { maxMotorTorque = 10000f };
    }

    public class SpringJoint2D : AnchoredJoint2D
    {
        public bool autoConfigureDistance { get; set; } = true;
        public float distance { get; set; } = 1f;
        public float dampingRatio { get; set; }
        public float frequency { get; set; } = 1f;
    }

    public class Effector2D : Behaviour
    {
        public bool useColliderMask { get; set; } = true;
        public int colliderMask { get; set; } = -1;
    }

    public class AreaEffector2D : Effector2D
    {
        public float forceAngle { get; set; }
        public bool useGlobalAngle { get; set; }
        public float forceMagnitude { get; set; }
        public float forceVariation { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; }
    }
}
