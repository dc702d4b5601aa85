/*
 * Spins the camera pivot around world Y in proportion to a touch's horizontal drag. Reset sets the
 * default speeds when the component is reset in the inspector.
 */
using UnityEngine;
public class CameraMuoviVisuale : MonoBehaviour
{
    public Transform pernoCamera;
    public Transform pernoCameraAsseX;
    public float velocitaRotazioneAsseOrizzontale;
    public float velocitaRotazioneAsseVerticale;
    public Vector2 angoloClampVisualeY;
    private void Reset()
    {
        velocitaRotazioneAsseOrizzontale = 0.34f;
        velocitaRotazioneAsseVerticale = 0.24f;
        angoloClampVisualeY = default(Vector2);
    }
    public void OnPress()
    {
    }
    public void OnKeep(Tocco tocco)
    {
        // World space keeps the yaw level even when the pivot is tilted.
        pernoCamera.Rotate(0f, tocco.deltaPosizioneSchermo.x * velocitaRotazioneAsseOrizzontale, 0f, Space.World);
    }
}
