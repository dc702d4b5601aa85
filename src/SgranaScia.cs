using System.Collections;
using UnityEngine;

/// <summary>
/// An ink stroke that crumbles away: Sgrana plays its grains and its fading and hides its pieces
/// one a frame, DisgranaDaZero brings them back from none, one a frame.
/// </summary>
public class SgranaScia : MonoBehaviour
{
    public ParticleSystem animParticle;
    public Animation animTratto;

    public IEnumerator Sgrana()
    {
        if (animParticle != null) animParticle.Play();
        if (animTratto != null) animTratto.Play();
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            transform.GetChild(i).gameObject.SetActive(false);
            yield return null;
        }
    }

    public IEnumerator DisgranaDaZero()
    {
        if (animTratto != null) animTratto.Rewind();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
            yield return null;
        }
    }
}
