using UnityEngine;

public static class CaricaSuoniExtensionMethod
{
    /// <summary>
    /// Loads the clips' audio data ahead of their first play, and gives the array back.
    /// </summary>
    public static AudioClip[] CaricaSuoni(this AudioClip[] suoni)
    {
        foreach (AudioClip suono in suoni)
            suono.LoadAudioData();
        return suoni;
    }
}
