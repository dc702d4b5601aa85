/*
 * A Unity component for a marble game that records where the small marbles and the large marble
 * start, and decides each frame whether the player may touch them and whether the return button
 * shows. Touch follows the large marble's distance from centro, the line it must cross and whether
 * it is being returned, and it is turned off once every small marble is nearly still.
 * RiportaBiglione runs a coroutine that slides the large marble back, and Resetta restores every
 * marble to its starting state.
 */
using System.Collections;
using UnityEngine;

public class ControllerBiglie: MonoBehaviour
{
    /// <summary>
    /// Radius around centro; a distance equal to it still counts as inside.
    /// </summary>
    public float raggioCentro;
    public Transform centro, lineaBiglione;

    public Rigidbody[] biglie;
    public Touchable[] touchableBiglie;
    public Rigidbody biglione;
    public Touchable draggableBiglione;
    /// <summary>
    /// Filled in Start in the same order as biglie; Resetta reads it by the same index, so biglie
    /// must keep its length after Start.
    /// </summary>
    private Vector3[] posizioniIniziali;
    private Vector3 posizioneBiglioneIniziale;
    public Transizione pulsanteRiportaBiglione, pulsanteResetta;

    /// <summary>
    /// The first flag is true only while the return coroutine runs; the second latches true once
    /// the large marble reaches the line and is cleared only by that coroutine.
    /// </summary>
    private bool isRiportandoBiglione, isBiglioneOltreLinea;

    public GameObject triggerBigliePiccole;

    private void Start()
    {
        posizioniIniziali = new Vector3[biglie.Length];
        for (int i = 0, length = biglie.Length; i < length; i++)
        {
            posizioniIniziali[i] = biglie[i].transform.position;
        }
        posizioneBiglioneIniziale = biglione.position;
        SetTouchableBiglie(true);
    }

    private void SetTouchableBiglie(bool valore)
    {
        for (int i = 0, length = touchableBiglie.Length; i < length; i++)
        {
            touchableBiglie[i].enabled = valore;
        }
    }

    private void Update()
    {
        float distanzaBiglioneDaCentro = Vector3.Distance(biglione.position, centro.position);

        // While the marble is being returned, touch stays off whatever its position.
        if (!isRiportandoBiglione)
        {
            if (distanzaBiglioneDaCentro <= raggioCentro || isBiglioneOltreLinea == true)
            {
                if (draggableBiglione.enabled == false)
                {
                    SetTouchableBiglie(true);
                    draggableBiglione.enabled = true;
                }
            }
            else
            {
                if (draggableBiglione.enabled == true)
                {
                    SetTouchableBiglie(false);
                    draggableBiglione.enabled = false;
                }
            }
        }
        else
        {
            if (draggableBiglione.enabled == true)
            {
                SetTouchableBiglie(false);
                draggableBiglione.enabled = false;
            }
        }

        if (!isBiglioneOltreLinea)
        {
            float distanzaLinea = 0;
            if (centro.position.z > lineaBiglione.position.z)
            {
                // Signed distance along z; it is zero or negative once the large marble reaches
                // the centre's side of the line.
                distanzaLinea = lineaBiglione.position.z - biglione.position.z;
            }
            else
            {
                distanzaLinea = biglione.position.z - lineaBiglione.position.z;
            }

            // Example with the line at z 0 and centro at z 5: a marble at z -2 gives 2 and shows
            // the button, while a marble at z 1 gives -1, hides it and latches the flag.
            if (distanzaLinea > 0)
            {
                pulsanteRiportaBiglione.Appari();
            }
            else
            {
                pulsanteRiportaBiglione.Scompari();
                isBiglioneOltreLinea = true;
            }
        }
        else
        {
            if (!isRiportandoBiglione)
            {
                pulsanteRiportaBiglione.Appari();
            }
            else
            {
                pulsanteRiportaBiglione.Scompari();
            }
        }

        // disattiva survives only if no small marble moves faster than 0.005; with an empty biglie
        // it stays true and touch ends up off.
        bool disattiva = true;
        for (int i = 0, length = biglie.Length; i < length; i++)
        {
            if (biglie[i].velocity.magnitude > 0.005f)
            {
                disattiva = false;
            }

            // Each pass overwrites the trigger state, so the last marble in array order decides
            // it; an inactive marble outside the radius leaves it as it was.
            if (Vector3.Distance(biglie[i].transform.position, centro.position) <= raggioCentro)
            {
                triggerBigliePiccole.SetActive(false);
            }
            else
            {
                if (biglie[i].gameObject.activeSelf == true)
                {
                    triggerBigliePiccole.SetActive(true);
                }
            }
        }
        if (disattiva == true)
        {
            if (draggableBiglione.enabled == true)
            {
                SetTouchableBiglie(false);
                draggableBiglione.enabled = false;
            }
        }
    }

    /// <summary>
    /// Turns touch off, then puts every small marble and the large one back where Start found them
    /// with no motion, reactivating each small marble.
    /// </summary>
    public void Resetta()
    {
        if (draggableBiglione.enabled == true)
        {
            SetTouchableBiglie(false);
            draggableBiglione.enabled = false;
        }

        for (int i = 0, length = biglie.Length; i < length; i++)
        {
            biglie[i].transform.position = posizioniIniziali[i];
            biglie[i].velocity = Vector3.zero;
            biglie[i].angularVelocity = Vector3.zero;
            biglie[i].gameObject.SetActive(true);
        }
        
        biglione.position = posizioneBiglioneIniziale;
        biglione.velocity = Vector3.zero;
        biglione.angularVelocity = Vector3.zero;

        pulsanteResetta.gameObject.ScalaOneShot();
    }

    public void RiportaBiglione()
    {
        StartCoroutine(RiportaBiglioneCoroutine());
        pulsanteRiportaBiglione.gameObject.ScalaOneShot();
    }

    private IEnumerator RiportaBiglioneCoroutine()
    {
        isBiglioneOltreLinea = false;
        isRiportandoBiglione = true;
        if (draggableBiglione.enabled == true)
        {
            SetTouchableBiglie(false);
            draggableBiglione.enabled = false;
        }
        pulsanteRiportaBiglione.Scompari();

        // Waits out the button's exit animation before anything moves.
        yield return new WaitForSeconds(pulsanteRiportaBiglione.animazioneUscita.TempoAnimazioneTotale());

        float interpolazione = 0;
        // This local hides the field, so the slide starts from where the marble is now, not from
        // its starting spot.
        Vector3 posizioneBiglioneIniziale = biglione.position;
        // The step is twice deltaTime, so the slide lasts about half a second; Lerp clamps the
        // last step, which ends exactly 30 units along z.
        while (interpolazione < 1)
        {
            interpolazione += Time.deltaTime * 2;
            biglione.position = Vector3.Lerp(posizioneBiglioneIniziale, posizioneBiglioneIniziale + new Vector3(0, 0, 30), interpolazione);
            yield return null;
        }
        biglione.velocity = Vector3.zero;
        biglione.angularVelocity = Vector3.zero;

        SetTouchableBiglie(true);
        draggableBiglione.enabled = true;
        isRiportandoBiglione = false;
        pulsanteRiportaBiglione.Appari();
        // Runs Update at once so touch and button state match the new position without waiting a
        // frame.
        Update();
    }

    private void OnDrawGizmos()
    {
    }
}
