using UnityEngine;

/// <summary>
/// The kinetic sand's knife: remembers the rotation it starts with, so a reset can take away the
/// tilt it got while cutting.
/// </summary>
public class ColtelloKineticSand : MonoBehaviour
{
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
}
