using UnityEngine;

/// <summary>
/// The phase a scene's game is in, 0 at its start; toys that take part in it read the phase from
/// instance.
/// </summary>
public class ControllerFase : MonoBehaviour
{
    public static ControllerFase instance;

    public int fase;

    private void Awake()
    {
        instance = this;
    }
}
