using UnityEngine;

/// <summary>
/// The kinetic sand's knife: remembers the rotation it starts with, so a reset can take away the
/// tilt it got while cutting; its blade cuts the slices it goes through.
/// </summary>
public class ColtelloKineticSand : MonoBehaviour
{
    public ControllerKineticSand controller;

    private Quaternion rotazioneIniziale;

    void Awake()
    {
        rotazioneIniziale = transform.rotation;
    }

    /// <summary> Riporta il coltello alla rotazione iniziale </summary>
    public void ResettaTilt()
    {
        transform.rotation = rotazioneIniziale;
    }

    /// <summary>
    /// A slice of the sand still at rest that the blade goes through is cut: it wakes to fall and
    /// the controller counts it, once.
    /// </summary>
    void OnTriggerEnter(Collider altro)
    {
        Rigidbody fetta = altro.attachedRigidbody;
        if (altro.transform.parent != controller.containerFette || fetta == null || !fetta.IsSleeping())
            return;
        fetta.WakeUp();
        controller.FettaTagliata();
    }
}
