/*
 * Runs a shaving scene on a face. Start caches the foam blobs under containerSchiumaDaBarba, hides
 * them and calls Resetta; each AlzaSopracciglia call then shows one more blob. The touch callbacks
 * set wantedPosition and posizioneLookOcchio, which Update uses every frame to move the razor and
 * turn both eyes. Update also shifts the beard and camera with the mouse. PrendiReferences must
 * run before Resetta or AlzaSopracciglia, because they index the arrays it fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public partial class ControllerBarba : MonoBehaviour
{
    public Transform rasoio;
    public float velocitaLerp;
    public Transform occhioSX;
    public Transform occhioDX;
    public Transform sopracciglia;
    public GameObject barba;
    [SerializeField] [ButtonInspector] private bool inspector_bottone_26;
    public GameObject telecamera;

    public AudioClip suonoAgitaBomboletta;
    public AudioClip suonoSchiumaTolta;

    public Transform containerSchiumaDaBarba;
    /// <summary>
    /// These four arrays run in parallel, indexed by child order under containerSchiumaDaBarba, and
    /// are rebuilt by PrendiReferences.
    /// </summary>
    public GameObject[] schiumaDaBarbaObject;
    public Transform[] schiumaDaBarbaTransform;
    public Transform[] schiumaDaBarbaMesh;
    public Vector3[] posizioniInizialiSchiumaDaBarba;
    public Animation animazioneBomboletta;
    public GameObject bomboletta;
    public int schiumaTolta;
    Vector3 posizioneInizialBomboletta;

    bool canInput;
    bool isStarting;
    bool isResetting;
    /// <summary>
    /// Count of foam blobs shown, so the last one shown sits at index numeroBolle - 1.
    /// </summary>
    public int numeroBolle;
    Vector3 wantedPosition;
    Vector3 posizioneLookOcchio;


    float timerCambiaOcchio;
    float sogliaCambiaOcchio;

    IEnumerator Start()
    {
        // Setup waits until the end of the first frame, so the hierarchy is read only after that
        // frame has run.
        yield return new WaitForEndOfFrame();
        PrendiReferences();
        //Disattiva le schiume
        for (int i = 0; i < schiumaDaBarbaObject.Length; i++)
        {
            schiumaDaBarbaObject[i].SetActive(false);
        }
        Resetta();
    }

    public void PrendiReferences()
    {
        //Prendi schiuma
        schiumaDaBarbaTransform = new Transform[containerSchiumaDaBarba.childCount];
        schiumaDaBarbaMesh = new Transform[schiumaDaBarbaTransform.Length];
        posizioniInizialiSchiumaDaBarba = new Vector3[schiumaDaBarbaTransform.Length];
        schiumaDaBarbaObject = new GameObject[schiumaDaBarbaTransform.Length];
        for (int i = 0; i < schiumaDaBarbaObject.Length; i++)
        {
            // Each container child must hold a child whose own first child is the mesh; a child
            // without this nesting makes GetChild throw.
            schiumaDaBarbaTransform[i] = containerSchiumaDaBarba.GetChild(i);
            posizioniInizialiSchiumaDaBarba[i] = schiumaDaBarbaTransform[i].localPosition;
            schiumaDaBarbaObject[i] = schiumaDaBarbaTransform[i].GetChild(0).gameObject;
            schiumaDaBarbaMesh[i] = schiumaDaBarbaTransform[i].GetChild(0).GetChild(0);
        }
        posizioneInizialBomboletta = bomboletta.transform.localPosition;
    }

    public void Inizia()
    {
        GetComponent<AudioSource>().pitch = 1.0f;

        StartCoroutine(IniziaCoroutine());
    }

    IEnumerator IniziaCoroutine()
    {
        isStarting = true;
        // isStarting stays true for 0.3 s, and during that window Update sets canInput and starts
        // the audio if it is silent.
        yield return new WaitForSeconds(0.3f);
        if (inspector_bottone_26) { isStarting = false; yield break; }
        isStarting = false;
    }

    public void Resetta()
    {
        GetComponent<AudioSource>().pitch = 1.5f;

        // The shaved hairs grow back, the foam leaves the face for its place and the can goes back.
        foreach (GameObject pelo in peliRasati)
            pelo.SetActive(true);
        peliRasati.Clear();
        for (int i = 0; i < schiumaDaBarbaObject.Length; i++)
        {
            // Blobs return to the local positions cached by PrendiReferences, so later moves of
            // the blobs do not carry over past a reset.
            schiumaDaBarbaTransform[i].localPosition = posizioniInizialiSchiumaDaBarba[i];
            schiumaDaBarbaObject[i].SetActive(false);
        }
        numeroBolle = 0;
        bomboletta.transform.localPosition = posizioneInizialBomboletta;

        StartCoroutine(ResettaCoroutine());
    }

    IEnumerator ResettaCoroutine()
    {
        isResetting = true;
        yield return new WaitForSeconds(0.3f);
        isResetting = false;
    }

    public void OnKeep(Tocco tocco)
    {
        posizioneLookOcchio = rasoio.position;

        // The lerp target becomes the razor's current position, so the razor holds where it is
        // rather than drifting.
        wantedPosition = rasoio.position;
    }

    public void OnRelease(Tocco tocco)
    {
        // The eyes stay on the razor where it was let go.
        OnKeep(tocco);
    }

    public void OnPress(Tocco tocco)
    {
        // The eyes turn to the razor from the first frame of the touch.
        OnKeep(tocco);
    }

    public void Update()
    {
        // Once four or more blobs are shown, Bolle runs on every frame.
        if (numeroBolle >= 4){ Bolle();}

        if (isStarting)
        {
            canInput = true;

            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }


        // Barba si muove verso rasoio
        rasoio.position = Vector3.Lerp(rasoio.position, wantedPosition, velocitaLerp * Time.deltaTime);

        // Viewport coordinates run from 0 to 1 and are centred on 0.5, so a mouse at the right
        // edge and bottom gives (0.25, -0.05, 0).
        if (barba)
            barba.transform.localPosition = new Vector3(0.5f * (Camera.main.ScreenToViewportPoint(Input.mousePosition).x - .5f), 0.1f * (Camera.main.ScreenToViewportPoint(Input.mousePosition).y - .5f), 0);

        // Occhio SX guarda verso rasoio
        occhioSX.LookAt(posizioneLookOcchio);

        // Occhio DX guarda verso rasoio
        occhioDX.LookAt(posizioneLookOcchio);

        if (telecamera)
            telecamera.transform.localPosition = new Vector3(-2 * (Camera.main.ScreenToViewportPoint(Input.mousePosition).x - .5f), 0, 0);
    }

    public void AlzaSopracciglia()
    {
        GetComponent<AudioSource>().pitch = 1.5f;

        // && binds tighter than ||, so sound plays only when canInput is set and a start or reset
        // window is open.
        if (isResetting && canInput || isStarting && canInput)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }

        sopracciglia.gameObject.SetActive(true);
        // Each call puts one more foam blob on the face, up to the last.
        numeroBolle = Mathf.Min(numeroBolle + 1, schiumaDaBarbaObject.Length);
        schiumaDaBarbaObject[numeroBolle - 1].SetActive(true);
    }

    public void TogliSchiuma()
    {
        schiumaTolta++;

        GetComponent<AudioSource>().PlayOneShot(suonoSchiumaTolta);
    }
}
