using UnityEngine;

/// <summary>
/// A bowling pin. It stands while it is under the pins' container; once tilted past angoloCaduta it
/// leaves the container, which is how the bowling controller counts it as fallen.
/// </summary>
public class Birillo : MonoBehaviour
{
    public float angoloCaduta = 45f;

    void Update()
    {
        if (transform.parent != null && Vector3.Angle(transform.up, Vector3.up) > angoloCaduta)
            transform.SetParent(null);
    }
}
