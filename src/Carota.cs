/*
 * Runs a carrot-slicing loop driven by touch: a tap while slicing is allowed plays the knife
 * animation and sound and starts a chain of coroutines. After short delays the chain shakes the
 * camera, spawns a cut copy of the carrot and moves the original to the entry point. It then
 * slides the carrot back to its seated spot and adds a point. The canSlice flag ties these
 * together: the tap clears it, the camera shakes for as long as it stays false, and only the
 * carrot's return sets it true again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Carota : MonoBehaviour
{


    [SerializeField]
    public bool isSlicing = false;
    [SerializeField]
    public AudioClip suonoTaglio;
    [SerializeField]
    public Animation animazione;
    [SerializeField]
    public int tagli;
    [SerializeField]
    public Transform telecamera;
    /// <summary>
    /// Camera local position taken just before the shake; each shake frame offsets from it rather
    /// than from the previous shaken position.
    /// </summary>
    private Vector3 posizioneIniziale;
    [SerializeField]
    public bool canSlice = true;
    [SerializeField]
    public GameObject prefabCarota;

    [SerializeField]
    public Transform posizioneCarotaSeduta, posizioneCarotaEntra, posizioneCarotaEsce;
    [SerializeField]
    public GameObject carota;

    [SerializeField]
    public CarotaPezzi scriptCarota;
    public Text scrittaPunti;

    [SerializeField]
    public int punti;

    void Start()
    {
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// A tap while the carrot is seated brings the knife down (its animation and sound) and slices
    /// the carrot.
    /// </summary>
    void Update()
    {
        if (!canSlice)
            return;
        foreach (Touch tocco in CalveNor.Shared.Utils.InputUtil.touches)
        {
            if (tocco.phase == TouchPhase.Began)
            {
                // Cleared before anything else, so later touches in this frame and in later frames
                // are ignored until RigeneraCoroutine re-enables slicing.
                canSlice = false;
                tagli++;
                animazione.Play();
                AudioManager.Instance.Play(suonoTaglio);
                Affetta();
                return;
            }
        }
    }

    public void Affetta()
    {
        StartCoroutine(AffettaCoroutine());
    }
    IEnumerator AffettaCoroutine()
    {
        // The cut happens 0.3 s after the tap, and the shake starts 0.05 s before the pieces
        // appear.
        yield return new WaitForSeconds(0.3f);
        posizioneIniziale = telecamera.localPosition;
        Shake();
        yield return new WaitForSeconds(0.05f);

        // The spawned prefab stands in for the cut carrot at the same pose, while the original
        // object is reused by moving it off to the entry position.
        GameObject pezzo2 = Instantiate(prefabCarota, carota.transform.position, carota.transform.rotation);
        scriptCarota = pezzo2.GetComponent<CarotaPezzi>();
        scriptCarota.TaglioCarota(carota.transform.position);
        carota.transform.position = posizioneCarotaEntra.transform.position;
        Rigenera();

    }
    private void Rigenera()
    {
        StartCoroutine(RigeneraCoroutine());
    }
    IEnumerator RigeneraCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        // MoveTowards lands exactly on the target once within one step, so this equality test
        // ends; at 13 units/s and 60 fps each step is about 0.22 units.
        while (carota.transform.position != posizioneCarotaSeduta.position)
        {
            carota.transform.position = Vector3.MoveTowards(carota.transform.position, posizioneCarotaSeduta.position, 13f * Time.deltaTime);
            yield return null;
        }
        punti++;
        scrittaPunti.text = punti.ToString();

        canSlice = true;

    }

    public void Shake()
    {
        StartCoroutine(ShakeCoroutine());
    }

    IEnumerator ShakeCoroutine()
    {
        // Runs until RigeneraCoroutine sets canSlice back to true, offsetting the camera each
        // frame by up to 0.05 units in any direction.
        while (canSlice == false)
        {
            telecamera.localPosition = posizioneIniziale;
            Vector3 posizioneScossa = posizioneIniziale + Random.insideUnitSphere * 0.05f;
            telecamera.localPosition = posizioneScossa;
            yield return null;
        }

    }


}
