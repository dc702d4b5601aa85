/*
 * Drives an AudioSource from how fast a point moves: the target's position if one is set,
 * otherwise the touch position supplied by OnPress and OnKeep. Each Update divides the frame's
 * distance by the frame time and by deltaPosizionePerVariazioneMassima to get a normalised speed.
 * When that speed falls near zero, the sound stops. While attivo is set, Update keeps the sound
 * playing and eases the volume toward the speed within the set limits, optionally mapping the
 * speed to pitch with a sine wobble. OnPress turns activity on; OnRelease and Inizializza turn it
 * off.
 */
using UnityEngine;

public class SuonoVariaConVelocita : MonoBehaviour
{
    public bool attivo;
    [Range(0, 1), Tooltip("Volume minimo")]
    [Header("Trigger the sound effect in base to velocity")]
    public float volumeMinimo;
    [Range(0, 1), Tooltip("Volume massimo")]
    public float volumeMassimo;

    [Tooltip("Di quanto è veloce la variazione del volume")]
    public float velocitaLerp;
    [Tooltip("La posizione di questa variabile a quanto è uguale corrisponde il massimo di volume più alto")]
    public float deltaPosizionePerVariazioneMassima;

    public bool pitch;
    [EnableIf(nameof(pitch), true), Tooltip("Pitch minimo")]
    [RangeStackable(0, 1)]
    public float pitchMinimo;
    [EnableIf(nameof(pitch), true), Tooltip("Pitch massimo")]
    [RangeStackable(0, 10)]
    public float pitchMassimo;

    [Header("Variabili suono")]
    public AudioSource audioSource;

    public Transform target;

    private Vector3 oldPosizione;
    private Vector3 posizione;
    /// <summary>
    /// Random phase for the pitch sine, set in Awake; it is not a frame time.
    /// </summary>
    private float deltaTime;

    /// <summary>
    /// Set when the sound has been stopped for low speed, so Stop is called only once. It is
    /// cleared when playback restarts.
    /// </summary>
    private bool fermo;

    /// <summary>
    /// Where the touch is, followed when there is no target.
    /// </summary>
    private Vector3 posizioneTocco;


    void Awake()
    {
        posizione = target != null ? target.position : posizioneTocco;
        deltaTime = Random.Range(0, 1000);
    }

    /// <summary>
    /// Silent until the next press; speed is measured from where the target is now.
    /// </summary>
    public void Inizializza()
    {
        attivo = false;
        posizione = target != null ? target.position : posizioneTocco;
    }

    public void OnPress(Tocco tocco)
    {
        // Setting posizione as well makes the first frame after a press measure from the press
        // point rather than from the previous touch.
        posizioneTocco = posizione = tocco.posizioneMondo;
        attivo = true;
    }

    public void OnKeep(Tocco tocco)
    {
        posizioneTocco = tocco.posizioneMondo;
    }

    /// <summary>
    /// No new sound starts; the one playing stops once the measured speed drops.
    /// </summary>
    public void OnRelease()
    {
        attivo = false;
    }

    void Update()
    {
        oldPosizione = posizione;
        posizione = target != null ? target.position : posizioneTocco;

        // Speed in units per second. For example, 0.05 units in a 0.02 s frame is 2.5, and
        // dividing by a deltaPosizionePerVariazioneMassima of 5 gives 0.5.
        float distanzaTra = Vector3.Distance(oldPosizione, posizione) / Time.deltaTime;

        distanzaTra /= deltaPosizionePerVariazioneMassima;
        float output = VariabiliAmbiente.ClampVelocitaPositiva(VariabiliAmbiente.ClampMax(distanzaTra));

        // Checks the bounded speed against 0.01; fermo stops the Stop call from repeating on every
        // quiet frame.
        if (output <= .01f && !fermo)
        {
            audioSource.Stop();
            fermo = true;
        }


        if (attivo && !audioSource.isPlaying && distanzaTra > 0)
        {
            audioSource.Play();
        }


        if (attivo)
        {
            // The volume eases toward the speed, held between volumeMinimo and volumeMassimo, at a
            // rate of deltaTime times velocitaLerp.
            audioSource.volume = Mathf.Lerp(audioSource.volume, VariabiliAmbiente.Clamp(output, volumeMinimo, volumeMassimo), Time.deltaTime * velocitaLerp);

            if (pitch)
            {
                // Pitch follows the speed between the two limits, plus Sin / 2, which wobbles it
                // by at most 0.5 either way. The % 1 leaves that range unchanged.
                audioSource.pitch = Mathf.Lerp(pitchMinimo, pitchMassimo, output) +
                Mathf.Sin(deltaTime + Time.time) / 2 % 1f;
            }

            // A stopped source is restarted at volume 0, so the lerp above fades it in over the
            // following frames.
            if (!audioSource.isPlaying)
            {
                fermo = false;
                audioSource.Play();
                audioSource.volume = 0;
            }
        }
    }



    void Reset()
    {
        volumeMassimo = 1;
        velocitaLerp = 1;
        deltaPosizionePerVariazioneMassima = 1;
        pitchMassimo = 2;
    }

    void OnValidate()
    {
        volumeMinimo = VariabiliAmbiente.Clamp01(volumeMinimo);
        volumeMassimo = VariabiliAmbiente.Clamp01(volumeMassimo);
        velocitaLerp = VariabiliAmbiente.ClampMin(velocitaLerp);
        pitchMinimo = VariabiliAmbiente.Clamp(pitchMinimo, 0, 10);
        pitchMassimo = VariabiliAmbiente.Clamp(pitchMassimo, 0, 10);
        pitchMassimo = VariabiliAmbiente.ClampMin(pitchMassimo);
        deltaPosizionePerVariazioneMassima = VariabiliAmbiente.ClampMin(deltaPosizionePerVariazioneMassima, 0.001f);
    }
}
