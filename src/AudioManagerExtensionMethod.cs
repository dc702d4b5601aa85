/*
 * Extension methods let an AudioClip, or an array of clips, play itself through the AudioManager
 * singleton. The array form picks one clip and forwards to the single-clip form. That form logs
 * any exception thrown by the manager call and then schedules a throwaway AudioSource instead.
 */
using UnityEngine;
using System;

public static class AudioManagerExtensionMethod
{
    /// <summary>
    /// Riproduci un array di clip su un canale a scelta
    /// </summary>
    public static void Play(this AudioClip[] arrayClip, float pitch = 1f, float randomPitch = 0f, float volume = 1f, int channel = 0, bool waitForComplete = false, bool playOnEmptyChannel = true)
    {
        // With int bounds Random.Range excludes the maximum, so a 3-clip array yields index 0, 1
        // or 2; an empty array makes the indexing below throw.
        int indexClipDaRiprodurre = UnityEngine.Random.Range(0, arrayClip.Length);

        arrayClip[indexClipDaRiprodurre].Play(pitch, randomPitch, volume, channel, waitForComplete, playOnEmptyChannel);
    }

    /// <summary>
    /// Riproduci da una estensione su un canale a scelta
    /// </summary>
    public static void Play(this AudioClip suono, float pitch = 1f, float randomPitch = 0f, float volume = 1f, int channel = 0, bool waitForComplete = false, bool playOnEmptyChannel = true)
    {
        try
        {
            AudioManager.Instance.Play(suono, pitch, randomPitch, volume, channel, waitForComplete, playOnEmptyChannel);
        }
        catch (Exception exception)
        {
            Debug.LogError("Exception: " + exception.ToString());
            Debug.Log("Metodo di emergenza riproduzione audio: creo un nuovo oggetto audio source il quale riproduce l'audio per poi distruggersi");

            // The fallback ignores channel, waitForComplete and playOnEmptyChannel, and it still
            // goes through AudioManager.Instance.
            AudioManager.Instance.WaitAndDoAction(suono.length, delegate {
                AudioSource audioSource = new GameObject("AudioSourceEmergenza").AddComponent<AudioSource>();

                // Pitch gets a random offset within plus or minus randomPitch, as in the manager,
                // while PlayOneShot plays at the source volume set just below.
                audioSource.pitch = pitch + UnityEngine.Random.Range(-randomPitch, randomPitch);
                audioSource.volume = volume;
                audioSource.PlayOneShot(suono);
                AudioManager.Instance.WaitAndDoAction(suono.length, delegate {
                    GameObject.Destroy(audioSource.gameObject);
                });
            });
        }
    }
}
