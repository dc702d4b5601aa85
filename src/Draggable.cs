using UnityEngine;

/// <summary>
/// Drags its object after a touch, keeping the grab point under the finger at the object's depth.
/// The scene wires its Touchable's onPress, onKeep and onRelease to OnPress, OnKeep and OnRelease;
/// a disabled Draggable takes no new press and does not move.
/// </summary>
public class Draggable : MonoBehaviour
{
    public delegate void VoidDelegate();

    /// <summary>From the touch's point to the object's position, taken at the press.</summary>
    public Vector3 offset;

    private Camera telecamera;
    private VoidDelegate onPreso, onLasciato;
    private bool trascinato;
    private float profondita;

    /// <summary>Sets the camera the touch is seen through (Camera.main if never set) and what to call when taken and let go.</summary>
    public void Inizializza(Camera telecamera, VoidDelegate onPreso, VoidDelegate onLasciato)
    {
        this.telecamera = telecamera;
        this.onPreso = onPreso;
        this.onLasciato = onLasciato;
    }

    public bool IsDragged() => trascinato;

    public void OnPress(Tocco tocco)
    {
        if (!enabled) return;
        if (telecamera == null) telecamera = Camera.main;
        profondita = Vector3.Dot(transform.position - telecamera.transform.position, telecamera.transform.forward);
        offset = transform.position - PuntoSottoIlDito(tocco);
        trascinato = true;
        onPreso?.Invoke();
    }

    public void OnKeep(Tocco tocco)
    {
        if (enabled && trascinato) transform.position = PuntoSottoIlDito(tocco) + offset;
    }

    public void OnRelease(Tocco tocco)
    {
        if (!trascinato) return;
        trascinato = false;
        onLasciato?.Invoke();
    }

    private Vector3 PuntoSottoIlDito(Tocco tocco) =>
        telecamera.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x, tocco.posizioneSchermo.y, profondita));
}
