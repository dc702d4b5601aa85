/*
 * Steps every pendulum through a fixed set of speeds and plays the tick sound requested by
 * animation events.
 */
using UnityEngine;

public class PendoloController : MonoBehaviour
{
    public float[] velocitaAmmesse;
    public int modalita;
    public Pendolo[] pendoli;
    public AudioClip suonoTick;

    public void AumentaVelocita()
    {
        // Modes cycle 0→1→2→0, so velocitaAmmesse needs at least three entries.
        modalita = modalita == 2 ? 0 : ++modalita;
        foreach (Pendolo pendolo in pendoli)
            pendolo.velocita = velocitaAmmesse[modalita];
    }

    /// <summary>
    /// The tick, called by the pendulums' animation events.
    /// </summary>
    public void Suono()
    {
        suonoTick.Play();
    }

}
