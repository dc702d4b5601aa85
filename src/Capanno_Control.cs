using UnityEngine;

/// <summary>
/// The sheds of the game a toy's scene can sit in: the renderers whose materials dress the toy's
/// building. Absent from a scene, the building is hidden.
/// </summary>
public class Capanno_Control : MonoBehaviour
{
    public static Capanno_Control current;

    public MeshRenderer[] capanno;

    private void Awake()
    {
        current = this;
    }
}
