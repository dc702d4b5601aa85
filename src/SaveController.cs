using UnityEngine;

/// <summary>
/// The saved choices of the game a toy's scene can sit in: vernice is the paint's metallic look.
/// </summary>
public class SaveController : MonoBehaviour
{
    public static SaveController current;

    public float vernice;

    private void Awake()
    {
        current = this;
    }
}
