/*
 * Rotates the target object in world space by touch drags, only between OnPress and OnRelase, so
 * the drag handler must be called after a press to have any effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RelativeCameraOrbit : MonoBehaviour
{

    public Transform oggetto;
    public float velocita = 0.1f;
    public Transform telecamera;
    private bool hasPressed;

    public void OnPress()
    {
        hasPressed = true;
    }

    public void OnDrag(Tocco tocco)
    {
        if (hasPressed)
        {
            Vector3 direzione = telecamera.right.normalized;
            // Vertical drag tilts around the camera's right axis; with velocita 0.1, a 10-pixel
            // drag turns 1 degree.
            oggetto.Rotate(direzione, tocco.deltaPosizioneSchermo.y * velocita, Space.World);
            direzione = telecamera.up.normalized;
            // Horizontal drag is negated and spins around the camera's up axis.
            oggetto.Rotate(direzione, -tocco.deltaPosizioneSchermo.x * velocita, Space.World);
        }
    }

    public void OnRelase()
    {
        hasPressed = false;
    }

    private void Reset()
    {
        telecamera = Camera.current.transform;
    }
}
