using UnityEngine;

/// <summary>
/// A sign of the snow level, whose spheres light up once the snow is cleared.
/// </summary>
public class ControllerCartelloNeve : MonoBehaviour
{
    public GameObject[] sfere = new GameObject[0];

    public void AbilitaSfere()
    {
        foreach (GameObject sfera in sfere)
            sfera.SetActive(true);
    }
}
