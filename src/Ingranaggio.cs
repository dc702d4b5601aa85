using UnityEngine;

public class Ingranaggio : MonoBehaviour
{
    [Header("Mettere a 1 per fare ruotare in senso orario, -1 antiorario")]
    public float modificatoreRotazione = 1;
    [Header("Qui trascino l'oggetto figlio che deve ruotare")]
    public Transform mesh;
    public Transform ombra;
    public void Gira(float rotazione)
    {
        // The Z angle is rebuilt from Euler angles each call. A negative modificatoreRotazione
        // reverses the turn, and the shadow turns exactly like the mesh.
        mesh.transform.rotation = Quaternion.Euler(0, 0, mesh.transform.rotation.eulerAngles.z - rotazione * modificatoreRotazione);
        ombra.transform.rotation = Quaternion.Euler(0, 0, ombra.transform.rotation.eulerAngles.z - rotazione * modificatoreRotazione);
    }
}
