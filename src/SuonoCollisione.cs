/*
 * Plays a random impact clip when this object collides in 3D or 2D physics with an object that
 * passes the optional tag and layer filters. Impatto adds a temporary AudioSource to the other
 * object, randomises its pitch, sets its volume from the impact speed and destroys it when the
 * clip has finished at that pitch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SuonoCollisione : MonoBehaviour
{
    [Header("Generale")]
    [Tooltip("Se usare i tag")]
    public bool usaTag;
    [Serializable] public class TagConsentite
    {
        [Reordable]
        public List<string> tag;
        [ButtonInspector] [SerializeField] bool inspector_bottone_15;

        void Aggiungi()
        {
            tag.Add(" ");
        }
    }

    [EnableIf(nameof(usaTag), true)] public TagConsentite tagConsentite;

    [Tooltip("Usa i layer")]
    public bool usaLayer;
    [EnableIf(nameof(usaLayer), true)]
    public LayerMask layerConsentiti;

    [Space]
    [Tooltip("Velocità della collisione minima affinchè faccia rumore")]
    public float sogliaRumore;

    [Range(0, 1)]
    public float volumeMinimoImpatto;

    [Range(0, 1)]
    public float volumeMassimoImpatto;

    public float randomPitch;

    [Range(0, 5)]
    public float modificatoreVolume;

    [Header("Suoni")]
    public AudioClip[] suoni;

    void OnCollisionEnter(Collision collision)
    {
        // With usaTag, the other object's tag must be in the list. With usaLayer, its layer bit
        // must be set in the mask: layer 8 tests 1 << 8 = 256. A filter that is off lets any
        // object through.
        if ((!usaTag) || (usaTag && tagConsentite.tag.Contains(collision.gameObject.tag)))
            if (((usaLayer) && ((1 << collision.gameObject.layer) & layerConsentiti) != 0) || (!usaLayer))
                Impatto(collision.relativeVelocity.magnitude, collision.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if ((!usaTag) || (usaTag && tagConsentite.tag.Contains(collision.gameObject.tag)))
            if (((usaLayer) && ((1 << collision.gameObject.layer) & layerConsentiti) != 0) || (!usaLayer))
                Impatto(collision.relativeVelocity.magnitude, collision.gameObject);
    }

    public void Impatto(float velocita, GameObject oggetto)
    {
        // No sound plays below sogliaRumore or when the clip list is empty.
        if (velocita >= sogliaRumore && suoni.Length > 0)
        {
            // The source goes on the other object and is removed by the timed Destroy below.
            AudioSource audio = oggetto.AddComponent<AudioSource>();
            audio.clip = suoni[Random.Range(0, suoni.Length)];
            audio.pitch = Random.Range(1 - randomPitch, 1 + randomPitch);
            // Below speed 2, the volume runs from the minimum to the maximum impact volume and is
            // scaled by modificatoreVolume; speed 1 with 0.2 and 0.8 gives 0.5 times the modifier.
            // From 2 up, it lerps from the maximum toward 1.4 by speed / 7, which Mathf.Lerp stops
            // at speed 7, without the modifier.
            audio.volume = velocita < 2 ? Mathf.Lerp(volumeMinimoImpatto, volumeMassimoImpatto, velocita / 2) * modificatoreVolume
            : Mathf.Lerp(volumeMassimoImpatto, 1.4f, velocita / 7);
            audio.Play();
            // The lifetime is the clip length divided by pitch, since higher pitch plays faster.
            // The 0.01 floor avoids dividing by a zero or negative pitch.
            Destroy(audio, audio.clip.length / Mathf.Max(audio.pitch, 0.01f));
        }
    }

    void OnValidate()
    {
        sogliaRumore = VariabiliAmbiente.ClampMin(sogliaRumore);
        volumeMinimoImpatto = VariabiliAmbiente.Clamp01(volumeMinimoImpatto);
        volumeMassimoImpatto = VariabiliAmbiente.Clamp01(volumeMassimoImpatto);
        randomPitch = VariabiliAmbiente.ClampMin(randomPitch);
        modificatoreVolume = VariabiliAmbiente.Clamp(modificatoreVolume, 0, 5);
    }
}
