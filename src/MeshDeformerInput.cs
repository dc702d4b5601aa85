using UnityEngine;

/// <summary>
/// Presses the soft mesh under the touch: the scene wires its Touchable's onPress and onKeep here,
/// and the MeshDeformer hit is pushed from forceOffset above the touched point.
/// </summary>
public class MeshDeformerInput : MonoBehaviour
{
    public void OnKeep(Tocco tocco)
    {
        if (tocco.hit.collider == null) return;
        MeshDeformer deformer = tocco.hit.collider.GetComponent<MeshDeformer>();
        if (deformer == null) return;
        deformer.AddDeformingForce(tocco.hit.point + tocco.hit.normal * deformer.forceOffset);
    }
}
