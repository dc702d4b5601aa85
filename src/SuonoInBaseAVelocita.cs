/*
 * Makes an AudioSource louder the faster a target moves, sampling the target's position from
 * Update once per fixed-timestep interval rather than every frame. Each step compares the new
 * displacement with the previous one: as fast or faster raises the volume toward a speed-scaled
 * level, and slower trims it. Pitch can optionally follow the volume. The target defaults to the
 * parent transform.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SuonoInBaseAVelocita : MonoBehaviour
{
    public AudioSource myAudioSource;
    public Transform target;
    public float deltaPosizioneMassimo;
    public float modificatoreVolume;
    public float velocitaLerp;
    public bool pitch;
    [EnableIf("pitch", true)]
    public float pitchIniziale;
    [EnableIf("pitch", true)]
    public float modificatorePitch;
    Vector3 oldPosizione;
    Vector3 posizione;
    float deltaTime = 0;
    bool fermo = false;
    private void Awake()
    {
        if (myAudioSource == null)
        {
            Debug.LogError("Input objects not set!");
            enabled = false;
        }
        else
            myAudioSource.volume = 0;
        oldPosizione = Vector3.zero;
        posizione = Vector3.zero;
        if (target == null)
            target = transform.parent;
    }
    void Update()
    {
        // Runs every frame before the sampling step: a silent source is stopped, and any positive
        // volume with a clip restarts playback.
        if (myAudioSource.volume <= 0 && myAudioSource.clip != null)
        {
            myAudioSource.volume = 0;
            myAudioSource.Stop();
        }
        else if (myAudioSource.clip != null && !myAudioSource.isPlaying)
            myAudioSource.Play();
        if (myAudioSource == null)
        {
            if (GetComponent<AudioSource>() != null)
                myAudioSource = GetComponent<AudioSource>();
            else
            {
                Debug.LogError("Audio Source non assegnata.");
                enabled = false;
            }
        }
        if (target == null)
        {
            Debug.LogError("transform non assegnato.");
            enabled = false;
            return;
        }
        // deltaTime accumulates frame time, and a sampling step runs once it reaches
        // Time.fixedDeltaTime, then resets. With a fixed step of 0.02 at 60 fps, 0.0167 falls
        // short and 0.033 passes, so a step runs every second frame.
        deltaTime += Time.deltaTime;
        if (deltaTime >= Time.fixedDeltaTime)
        {
            if (!fermo)
            {

                // oldPosizione and posizione both start at zero, so the first step takes this
                // fading branch.
                if (oldPosizione == posizione)
                {
                    myAudioSource.volume = Mathf.Lerp(myAudioSource.volume, 0, velocitaLerp * Time.deltaTime);
                    if (myAudioSource.isPlaying)
                    {
                        myAudioSource.volume = Mathf.Lerp(myAudioSource.volume, 0, velocitaLerp * Time.deltaTime);
                        // While playing, each step also removes a twentieth of volume and pitch on
                        // top of the lerp, e.g. volume 0.5 becomes 0.475 after the cut.
                        myAudioSource.volume -= myAudioSource.volume / 20;
                        myAudioSource.pitch -= myAudioSource.pitch / 20;
                    }
                    else
                        myAudioSource.volume = 0;
                }
                else
                {
                    if ((target.position - oldPosizione).magnitude >= posizione.magnitude)
                    {
                        // Mathf.Lerp clamps its factor to 0..1. A previous step of one unit or
                        // more therefore targets the full modificatoreVolume, and 0.25 units with
                        // modificatoreVolume 1 targets 0.25.
                        myAudioSource.volume = Mathf.Lerp(myAudioSource.volume, Mathf.Lerp(0, modificatoreVolume, posizione.magnitude) , velocitaLerp * Time.deltaTime);
                    }
                    else
                    {
                        myAudioSource.volume -= myAudioSource.volume / 20;
                    }
                }
                if (pitch)
                {
                    // E.g. pitchIniziale 1, volume 0.5 and modificatorePitch 0.4 give pitch 1.2.
                    if (myAudioSource.volume > 0)
                        myAudioSource.pitch = pitchIniziale + myAudioSource.volume * modificatorePitch;
                    else
                        myAudioSource.pitch = pitchIniziale;
                }
                posizione = target.position - oldPosizione;
            }
            else
            {
                myAudioSource.volume -= myAudioSource.volume / 20;
                if (myAudioSource.volume < 0.1f)
                    myAudioSource.volume = 0;
            }
            oldPosizione = target.position;
            deltaTime = 0;
        }
    }
    /// <summary>
    /// Editor Reset finds or adds a source, takes the parent as target and sets defaults of 3 and
    /// 1.
    /// </summary>
    private void Reset()
    {
        if(myAudioSource == null)
        {
            if (GetComponent<AudioSource>())
                myAudioSource = GetComponent<AudioSource>();
            else
                myAudioSource = gameObject.AddComponent<AudioSource>();
        }
        if (target == null)
            target = transform.parent;
        velocitaLerp = 3;
        modificatoreVolume = 1;
    }
}
