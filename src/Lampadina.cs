using UnityEngine;

/// <summary>
/// A lamp switched on or off as a whole, its lights with it.
/// </summary>
public class Lampadina : MonoBehaviour
{
    public bool acceso;

    public void FaiTutto(bool accendi)
    {
        acceso = accendi;
        foreach (Light luce in GetComponentsInChildren<Light>(true))
            luce.enabled = accendi;
    }
}
