using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The toys' generic controller, reached as ControllerGenerico.i: the main camera, and the
/// accelerometer's reading raised every frame it changes.
/// </summary>
public class ControllerGenerico : MonoBehaviour
{
    public static ControllerGenerico i;

    public Camera cameraMain;

    public UnityEvent<Vector3> AccelerometroMosso = new UnityEvent<Vector3>();

    private Vector3 ultimaAccelerazione;

    void Awake()
    {
        i = this;
        if (cameraMain == null) cameraMain = Camera.main;
    }

    void Update()
    {
        if (Input.acceleration != ultimaAccelerazione)
        {
            ultimaAccelerazione = Input.acceleration;
            AccelerometroMosso.Invoke(ultimaAccelerazione);
        }
    }
}
