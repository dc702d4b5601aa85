using System.Collections;
using UnityEngine;

/// <summary>
/// The colouring book: the tool in hand, the paint the cups hand over and the one being spread,
/// and the character's pupils that follow the paint while it is spread.
/// </summary>
public class ControllerColoringBook : MonoBehaviour
{
    /// <summary>The tool in hand; null when none is picked.</summary>
    public GameObject strumento;
    /// <summary>The paint being spread; null when none is.</summary>
    public GameObject materialeStendere;
    /// <summary>The paint just sprayed from a cup, which a press on a full cup starts spreading.</summary>
    public GameObject materialeAppenaSpruzzo;
    public Transform[] pupille;
    public float raggioPupille = 0.1f;

    bool pupilleInMovimento;

    /// <summary>
    /// Hands the cup's colour to the paint: after ritardo seconds the paint just sprayed shows
    /// colore, at the cup coppetta.
    /// </summary>
    public void ColoraSinistroPiuDestroColoring(Transform coppetta, float ritardo, Color colore)
    {
        StartCoroutine(Colora());

        IEnumerator Colora()
        {
            if (ritardo > 0) yield return new WaitForSeconds(ritardo);
            materialeAppenaSpruzzo.transform.position = coppetta.position;
            materialeAppenaSpruzzo.GetComponent<SpriteRenderer>().color = colore;
        }
    }

    public void StartPupillaMuovt()
    {
        pupilleInMovimento = true;
    }

    /// <summary>
    /// The pupils stop following the paint and look ahead again.
    /// </summary>
    public void StopPupillaMuovt()
    {
        pupilleInMovimento = false;
        foreach (Transform pupilla in pupille) pupilla.localPosition = Vector3.zero;
    }

    void Update()
    {
        if (!pupilleInMovimento || materialeStendere == null) return;
        foreach (Transform pupilla in pupille)
        {
            Vector3 direzione = materialeStendere.transform.position - pupilla.parent.position;
            pupilla.localPosition = Vector3.ClampMagnitude(direzione, raggioPupille);
        }
    }
}
