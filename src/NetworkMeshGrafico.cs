using UnityEngine;

/// <summary>
/// The meshes an object can be drawn with, held in a shared asset (scriptableMesh).
/// </summary>
public class NetworkMeshGrafico : MonoBehaviour
{
    public ScriptableMesh scriptableMesh;
}

/// <summary>
/// Asset holding a set of interchangeable meshes.
/// </summary>
public class ScriptableMesh : ScriptableObject
{
    public Mesh[] meshes;
}
