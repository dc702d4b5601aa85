// Stand-in for Dynamic Bone's colliders (DynamicBoneColliderBase, DynamicBoneCollider): components with no simulation.
using UnityEngine;

public class DynamicBoneColliderBase : MonoBehaviour
{
}

public class DynamicBoneCollider : DynamicBoneColliderBase
{
}
