using UnityEngine;

/// <summary>
/// Makes its mesh soft: a press pushes the vertices away from the pressed point, force weakened
/// with the distance, and each vertex springs back to its place (springForce) losing speed
/// (damping). MeshDeformerInput presses it where the touch is, forceOffset above the surface.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class MeshDeformer : MonoBehaviour
{
    public float force = 10f;
    public float forceOffset = 0.1f;
    public float springForce = 20f;
    public float damping = 5f;

    Mesh mesh;
    Vector3[] verticiOriginali, vertici, velocita;

    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        verticiOriginali = mesh.vertices;
        vertici = mesh.vertices;
        velocita = new Vector3[vertici.Length];
    }

    /// <summary>
    /// Pushes the vertices away from point (in the world) for this frame.
    /// </summary>
    public void AddDeformingForce(Vector3 point)
    {
        point = transform.InverseTransformPoint(point);
        for (int i = 0; i < vertici.Length; i++)
        {
            Vector3 distanza = vertici[i] - point;
            float forzaAttenuata = force / (1f + distanza.sqrMagnitude);
            velocita[i] += distanza.normalized * forzaAttenuata * Time.deltaTime;
        }
    }

    void Update()
    {
        for (int i = 0; i < vertici.Length; i++)
        {
            velocita[i] -= (vertici[i] - verticiOriginali[i]) * springForce * Time.deltaTime;
            velocita[i] *= 1f - damping * Time.deltaTime;
            vertici[i] += velocita[i] * Time.deltaTime;
        }
        mesh.vertices = vertici;
        mesh.RecalculateNormals();
    }
}
