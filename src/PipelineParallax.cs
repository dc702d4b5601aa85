using UnityEngine;

/// <summary>
/// Another game's view of the screen, reached by the toys it lent (I, set when it wakes): turns
/// a point of the screen into the world, profondita units in front of the camera.
/// </summary>
public class PipelineParallax : MonoBehaviour
{
    public static PipelineParallax I;

    public Camera telecamera;
    public float profondita = 10f;

    void Awake()
    {
        I = this;
    }

    public Vector3 GetPointFromScreenPoint(ScreenPoint punto, ScreenPosition posizione)
    {
        Vector3 viewport = new Vector3(1f, 0.5f, profondita);
        if (posizione == ScreenPosition.RIGHT_OUT) viewport.x += 0.5f;
        return telecamera.ViewportToWorldPoint(viewport);
    }
}
