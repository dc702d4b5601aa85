/*
 * Handles each drum-kit piece with one method: every handler shakes the camera through
 * telecameraShaker with the shared intensity and duration, bursts particles, plays the piece's
 * squash or pendulum animation, and plays its clip at this object's position. Kick, snare and toms
 * emit 100 particles from particellaPercussioni; hi-hat and cymbals emit one from
 * particellaPiatti.
 */
using UnityEngine;

public class Batteria : MonoBehaviour
{
    public void OnPressKick(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPercussioni.Emit(100);
        this.kickSquash.PlayOneShot();
        // An unassigned clip tests false, so that piece stays silent; the other references are
        // used without such a check.
        if (this.suonoKick)
        {
            // PlayClipAtPoint plays through a temporary audio source at the kit's position, not at
            // the piece.
            AudioSource.PlayClipAtPoint(this.suonoKick, base.transform.position);
        }
    }

    public void OnPressSnare(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPercussioni.Emit(100);
        this.snareSquash.PlayOneShot();
        if (this.suonoSnare)
        {
            AudioSource.PlayClipAtPoint(this.suonoSnare, base.transform.position);
        }
    }

    public void OnPressTom1(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPercussioni.Emit(100);
        this.tom1Squash.PlayOneShot();
        if (this.suonoTom1)
        {
            AudioSource.PlayClipAtPoint(this.suonoTom1, base.transform.position);
        }
    }

    public void OnPressTom2(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPercussioni.Emit(100);
        this.tom2Squash.PlayOneShot();
        if (this.suonoTom2)
        {
            AudioSource.PlayClipAtPoint(this.suonoTom2, base.transform.position);
        }
    }

    /// <summary>
    /// The hi-hat uses the cymbal particles but a squash animation, while the cymbals swing through
    /// Pendolo.
    /// </summary>
    public void OnPressHiHat(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPiatti.Emit(1);
        this.hiHatSquash.PlayOneShot();
        if (this.suonohiHat)
        {
            AudioSource.PlayClipAtPoint(this.suonohiHat, base.transform.position);
        }
    }

    public void OnPressCymbal1(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPiatti.Emit(1);
        this.cymbal1Pendolo.PlayOneShot();
        if (this.suonoCymbal1)
        {
            AudioSource.PlayClipAtPoint(this.suonoCymbal1, base.transform.position);
        }
    }

    public void OnPressCymbal2(Tocco tocco)
    {
        this.telecameraShaker.OneShot(this.intensitaShaker, this.tempoShaker);
        this.particellaPiatti.Emit(1);
        this.cymbal2Pendolo.PlayOneShot();
        if (this.suonoCymbal2)
        {
            AudioSource.PlayClipAtPoint(this.suonoCymbal2, base.transform.position);
        }
    }

    /// <summary>
    /// Both shake settings are shared by every piece.
    /// </summary>
    [Header("Tempo delle scosse alla telecamera")]
    public float tempoShaker;

    public float intensitaShaker;

    [Header("Script Shaker collegato alla telecamera")]
    public Shaker telecameraShaker;

    public ParticleSystem particellaPercussioni;

    public ParticleSystem particellaPiatti;

    public SquashStretch kickSquash;

    public AudioClip suonoKick;

    public SquashStretch snareSquash;

    public AudioClip suonoSnare;

    public SquashStretch hiHatSquash;

    public AudioClip suonohiHat;

    public Pendolo cymbal1Pendolo;

    public AudioClip suonoCymbal1;

    public Pendolo cymbal2Pendolo;

    public AudioClip suonoCymbal2;

    public SquashStretch tom1Squash;

    public AudioClip suonoTom1;

    public SquashStretch tom2Squash;

    public AudioClip suonoTom2;
}
