using UnityEngine;

/// <summary>
/// The toys' sounds, when sound is on.
/// </summary>
public static class Audio
{
    public static bool active = true;

    /// <summary>
    /// Plays the clip from an AudioSource on the object (added if it has none). With interrompi the
    /// source's current sound is stopped first, otherwise the clip plays over it.
    /// </summary>
    public static void PlaySingle(AudioClip clip, Transform dove, bool interrompi)
    {
        AudioSource sorgente = dove.GetComponent<AudioSource>();
        if (sorgente == null) sorgente = dove.gameObject.AddComponent<AudioSource>();
        if (interrompi) sorgente.Stop();
        sorgente.PlayOneShot(clip);
    }
}
