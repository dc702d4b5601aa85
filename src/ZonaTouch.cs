using UnityEngine;

/// <summary>
/// An area of the screen with its own rules for the touches in it: whether a drag there steers the
/// sparks, and how much a move along each axis counts.
/// </summary>
public class ZonaTouch : MonoBehaviour
{
    public bool ridefinisciDirezioneScintille = true;
    public float distanzaDivisoreX = 1f;
    public float distanzaDivisoreY = 1f;
    public float distanzaDivisoreZ = 1f;
}
