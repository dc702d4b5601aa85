using UnityEngine;

/// <summary>
/// Holds the object's own material, whose "_Flash" makes it flash white (a jigsaw piece put in
/// place).
/// </summary>
public class ShaderFlashController : MonoBehaviour
{
    public Material mat;

    private void Awake()
    {
        mat = GetComponent<Renderer>().material;
    }
}
