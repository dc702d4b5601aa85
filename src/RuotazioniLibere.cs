using UnityEngine;

/// <summary>
/// Free rotations of the gears toy, reached as RuotazioniLibere.i: how fast the knob turns the
/// roll, and how many cranks are turning gears at once.
/// </summary>
public class RuotazioniLibere : MonoBehaviour
{
    public static RuotazioniLibere i;

    /// <summary>Cranks held at this moment, each turning the gears.</summary>
    public static int countMaxIngranaggi;

    public float mod_velocitaRotazione = 1f;

    void Awake()
    {
        i = this;
    }

    /// <summary>A crank was let go: it no longer turns the gears.</summary>
    public void RimozioneIngranaggi()
    {
        countMaxIngranaggi--;
    }
}
