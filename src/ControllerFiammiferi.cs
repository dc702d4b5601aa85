using UnityEngine;

/// <summary>
/// The matches toy's controller: keeps count of the matches under it that are lit.
/// </summary>
public class ControllerFiammiferi : MonoBehaviour
{
    public int fiammiferiAccesi;

    /// <summary>Called by a match when it lights or goes out.</summary>
    public void CheckFiammiferiAccesi()
    {
        fiammiferiAccesi = 0;
        foreach (var fiammifero in GetComponentsInChildren<Fiammifero>())
            if (fiammifero.acceso) fiammiferiAccesi++;
    }
}
