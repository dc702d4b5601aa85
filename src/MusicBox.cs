using UnityEngine;

/// <summary>
/// Plays the game's sounds by their clip's name, through the AudioManager.
/// </summary>
public class MusicBox : SingletonIstanziabile<MusicBox>
{
    public AudioClip[] suoni = new AudioClip[0];

    /// <summary>
    /// Plays the clip called nome at volume; pitchCasuale varies its pitch by up to 0.1 either way.
    /// </summary>
    public void Suona(string nome, bool pitchCasuale, float volume)
    {
        AudioClip clip = System.Array.Find(suoni, suono => suono.name == nome);
        if (clip != null)
            AudioManager.Instance.Play(clip, 1f, pitchCasuale ? 0.1f : 0f, volume);
    }
}
