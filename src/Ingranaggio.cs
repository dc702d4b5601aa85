using UnityEngine;

public class Ingranaggio : MonoBehaviour
{
    [Header("Mettere a 1 per fare ruotare in senso orario, -1 antiorario")]
    public float modificatoreRotazione = 1;
    [Header("Qui trascino l'oggetto figlio che deve ruotare")]
    public Transform mesh;
    public Transform ombra;
    /// <summary>A blocked gear does not turn with the knob.</summary>
    public bool isBlocked;
    /// <summary>Axis from the gear to the knob, taken when the knob is pressed.</summary>
    public Vector3 axis;
    /// <summary>The gear's facing on the ground plane (x, z).</summary>
    public Vector2 direzione = Vector2.right;
    /// <summary>The gear's angle about axis, now and on the last frame.</summary>
    public float currentAngle;
    public float lastFrameAxyAngle;
    public void Gira(float rotazione)
    {
        // The Z angle is rebuilt from Euler angles each call. A negative modificatoreRotazione
        // reverses the turn, and the shadow turns exactly like the mesh.
        mesh.transform.rotation = Quaternion.Euler(0, 0, mesh.transform.rotation.eulerAngles.z - rotazione * modificatoreRotazione);
        ombra.transform.rotation = Quaternion.Euler(0, 0, ombra.transform.rotation.eulerAngles.z - rotazione * modificatoreRotazione);
    }
}
