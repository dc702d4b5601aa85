using UnityEngine;

namespace CalveNor.Shared.Managers
{
    /// <summary>
    /// Plays the app's interface sounds by key: the key is the clip's path under Resources, played
    /// through the game's AudioManager.
    /// </summary>
    internal static class AudioPlayer
    {
        /// <summary>
        /// With sovrapponi the sound is laid over whatever is playing instead of being dropped.
        /// </summary>
        internal static void PlayAudio(string chiave, bool sovrapponi = false)
        {
            AudioClip clip = Resources.Load<AudioClip>(chiave);
            if (clip == null || AudioManager.Instance == null) return;
            AudioManager.Instance.Play(clip, playOnEmptyChannel: !sovrapponi);
        }
    }
}
