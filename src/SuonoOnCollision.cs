/*
 * Plays an impact sound when this object collides in 3D or 2D physics, with both handlers sharing
 * the same steps. A threshold below 1 lets every contact sound; otherwise the contact's relative
 * speed must reach it. A clip already on the object's AudioSource is replayed. Otherwise a random
 * clip from suoni plays, either as a one-shot on the local source with volume and pitch changes
 * and optional vibration, or, when there is no AudioSource, through a temporary source at the
 * object's position.
 */
using UnityEngine;

public class SuonoOnCollision : MonoBehaviour
{
    public AudioClip[] suoni;
    [Tooltip("velocità minima per far partire il rumore")]
    public float sogliaRumore;
    public float randomPitch;
    public long vibrazione;
    [Range(0.1f, 5)]
    public float modificatoreVolume;

    void OnCollisionEnter(Collision collision)
    {
        // An empty suoni array silences the object entirely, even when its AudioSource has a clip
        // of its own.
        if (suoni.Length > 0)
        {
            // Any threshold under 1 skips the speed test, so 0.5 behaves like 0. With 2, a hit at
            // relative speed 1.5 is silent and one at 2 plays.
            if (sogliaRumore < 1)
            {
                // A clip already set on the source is replayed as is; the branch below plays its
                // random clip as a one-shot without storing it, so every later hit picks again.
                if (GetComponent<AudioSource>() && GetComponent<AudioSource>().clip != null)
                    GetComponent<AudioSource>().Play();
                else
                {
                    // Random.Range with integer bounds excludes the upper bound, so the index runs
                    // from 0 to suoni.Length - 1.
                    int randomSound = Random.Range(0, suoni.Length);
                    if (GetComponent<AudioSource>())
                    {
                        GetComponent<AudioSource>().volume = modificatoreVolume;
                        // The random offset is added to the current pitch rather than to a base
                        // value, so pitch keeps shifting from hit to hit, e.g. 1, then 1.1, then
                        // 0.95 with randomPitch 0.2.
                        GetComponent<AudioSource>().pitch += Random.Range(-randomPitch, randomPitch);
                        GetComponent<AudioSource>().PlayOneShot(suoni[randomSound]);
                        // Vibration happens only on this local-source path; neither the replay
                        // branch nor PlayClipAtPoint triggers it.
                        if (vibrazione > 0)
                        {
                            VibrationManager.instance.Vibra(vibrazione);
                        }
                    }
                    else
                    {
                        // PlayClipAtPoint creates a temporary source at the current position, so
                        // the sound stays where the collision happened even if the object moves
                        // on.
                        AudioSource.PlayClipAtPoint(suoni[randomSound], transform.position, modificatoreVolume);
                    }
                }
            }
            else
            {
                // relativeVelocity measures how fast the two bodies approach each other, not this
                // object's own speed.
                if (collision.relativeVelocity.magnitude >= sogliaRumore)
                {
                    if (GetComponent<AudioSource>() && GetComponent<AudioSource>().clip != null)
                        GetComponent<AudioSource>().Play();
                    else
                    {
                        int randomSound = Random.Range(0, suoni.Length);
                        if (GetComponent<AudioSource>())
                        {
                            GetComponent<AudioSource>().volume = modificatoreVolume;
                            GetComponent<AudioSource>().pitch += Random.Range(-randomPitch, randomPitch);
                            GetComponent<AudioSource>().PlayOneShot(suoni[randomSound]);
                            if (vibrazione > 0)
                            {
                                VibrationManager.instance.Vibra(vibrazione);
                            }
                        }
                        else
                        {
                            AudioSource.PlayClipAtPoint(suoni[randomSound], transform.position, modificatoreVolume);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Mirrors OnCollisionEnter step for step for 2D physics, using Collision2D.relativeVelocity
    /// for the threshold; a change to one handler has to be copied to the other.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (suoni.Length > 0)
        {
            if (sogliaRumore < 1)
            {
                if (GetComponent<AudioSource>() && GetComponent<AudioSource>().clip != null)
                    GetComponent<AudioSource>().Play();
                else
                {
                    int randomSound = Random.Range(0, suoni.Length);
                    if (GetComponent<AudioSource>())
                    {
                        GetComponent<AudioSource>().volume = modificatoreVolume;
                        GetComponent<AudioSource>().pitch += Random.Range(-randomPitch, randomPitch);
                        GetComponent<AudioSource>().PlayOneShot(suoni[randomSound]);
                        if (vibrazione > 0)
                        {
                            VibrationManager.instance.Vibra(vibrazione);
                        }
                    }
                    else
                    {
                        AudioSource.PlayClipAtPoint(suoni[randomSound], transform.position, modificatoreVolume);
                    }
                }
            }
            else
            {
                if (collision.relativeVelocity.magnitude >= sogliaRumore)
                {
                    if (GetComponent<AudioSource>() && GetComponent<AudioSource>().clip != null)
                        GetComponent<AudioSource>().Play();
                    else
                    {
                        int randomSound = Random.Range(0, suoni.Length);
                        if (GetComponent<AudioSource>())
                        {
                            GetComponent<AudioSource>().volume = modificatoreVolume;
                            GetComponent<AudioSource>().pitch += Random.Range(-randomPitch, randomPitch);
                            GetComponent<AudioSource>().PlayOneShot(suoni[randomSound]);
                            if (vibrazione > 0)
                            {
                                VibrationManager.instance.Vibra(vibrazione);
                            }
                        }
                        else
                        {
                            AudioSource.PlayClipAtPoint(suoni[randomSound], transform.position, modificatoreVolume);
                        }
                    }
                }
            }
        }
    }
}
