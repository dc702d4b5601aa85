/*
 * MonoBehaviour that holds the settings and cached state for a ParticleSystem's emission and a
 * Transform's motion: two Vector2 ranges, two flags, a distance threshold, the particle and
 * Transform references, and private Rigidbody, EmissionModule and previous-position fields. Unity
 * calls Start once, then LateUpdate each frame after every Update, while RegolaEmissione is public
 * for outside callers.
 */
using System;
using UnityEngine;

public class EmissioneParticelleVelocita : MonoBehaviour
{
    private void Start()
    {
    }

    private void LateUpdate()
    {
    }

    public void RegolaEmissione()
    {
    }

    private float PrendiVelocita()
    {
        // The result is a constant 0f, whatever the Transform or Rigidbody are doing.
        return 0f;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is first added or reset from its context
    /// menu.
    /// </summary>
    private void Reset()
    {
    }

    [Header("Emissione")]
    [Tooltip("Quanto è limitata la velocità delle particelle")]
    public Vector2 intervalloVelocita;

    [Tooltip("Range dei valori in cui l'emissione è attiva")]
    public Vector2 intervalloEmissione;

    [Tooltip("L'emissione è ridotta solo fino a un minimo? (altrimenti si spegne)")]
    public bool clampEmissione;

    [Tooltip("Usa la distanza percorsa dal frame precedente al posto della velocità?")]
    public bool usaDistanzaMassima;

    /// <summary>
    /// Its EnableIf attribute names usaDistanzaMassima, the flag this threshold is paired with.
    /// </summary>
    [EnableIf("usaDistanzaMassima")]
    public float sogliaDistanzaMassima;

    [Header("Riferimenti")]
    [Tooltip("Chi usiamo per caolcolare la velocita?")]
    public ParticleSystem particella;

    [Tooltip("Questa trasform viene mossa, non deve essere statica. Sfrutta eventuali rigidbody o altri componenti")]
    public Transform oggettoTrans;

    [ReadOnly]
    public float velocita;

    private Rigidbody oggettoRigid;

    private bool hasRigidbody;

    /// <summary>
    /// EmissionModule is a struct handle obtained from a ParticleSystem's emission property, so a
    /// stored copy still drives that same system.
    /// </summary>
    private ParticleSystem.EmissionModule moduloEmissione;

    private Vector3 posizioneFramePrecedente;
}
