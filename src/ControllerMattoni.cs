using UnityEngine;

/// <summary>
/// The bricks toy's controller, which every brick (Mattone) keeps a reference to.
/// </summary>
public class ControllerMattoni : MonoBehaviour
{
}
