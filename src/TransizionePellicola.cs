using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The film's transition that its bubbles (BollaPellicola) play: the film (bollaPellicola) slides by
/// ALTEZZA_PELLICOLA in TEMPO_TRANSIZIONE with easingTransizione, its material clipped as it goes,
/// with suono.
/// </summary>
public class TransizionePellicola : MonoBehaviour
{
    public Transform bollaPellicola;
    public List<BollaPellicola> bolle;
    public Material materialePellicola;
    public AudioClip suono;
    public float TEMPO_TRANSIZIONE;
    public float ALTEZZA_PELLICOLA;
    public LeanTweenType easingTransizione;
    /// <summary> Whether the film is shown. </summary>
    public bool apparsa;

    /// <summary> Shows the film. </summary>
    public void AppariPellicola()
    {
        bollaPellicola.gameObject.SetActive(true);
    }
}
