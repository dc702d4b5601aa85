using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Another game's touch feedback, reached by the toys it lent: its particles emit while at least
/// one touch asks for them.
/// </summary>
public class EmissionFeedback : Singleton<EmissionFeedback>
{
    public ParticleSystem particelle;

    private readonly HashSet<int> tocchi = new HashSet<int>();

    /// <summary>
    /// The touch idTocco asks for the feedback (attivo) or no longer does.
    /// </summary>
    public void PlayFeedback(int idTocco, bool attivo = true)
    {
        if (!attivo)
        {
            StopFeedback(idTocco);
            return;
        }
        if (tocchi.Add(idTocco) && tocchi.Count == 1) particelle.Play();
    }

    public void StopFeedback(int idTocco)
    {
        if (tocchi.Remove(idTocco) && tocchi.Count == 0) particelle.Stop();
    }
}
