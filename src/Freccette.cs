using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the state of one dart throw. The start position and rotation are private, so only this
/// class can put the dart back to them.
/// </summary>
public class Freccette : MonoBehaviour
{
    public float velocita;
    public GameObject freccetta;
    public SphereCollider colliderFreccetta;
    public Touchable touchableFreccetta;
    public Transform target;
    public AnimationCurve curvaY;
    public GameObject ombra;
    public Transform centro;
    public Transform sinistra;
    public Transform destra;
    public Transform sopra;
    public Transform sotto;
    private Vector3 posizioneIniziale;
    private Quaternion rotazioneIniziale;
    private Vector3 posToccoIniziale;
    private Vector3 posToccoFinale;
    private Vector2 deltaLancio;
    private int numTocchi;
    private bool inputGiu;
    private bool inputSu;
    private bool inputOn;
    private Vector3 inputPosition;
    public Camera teleCamera;
    public LayerMask layerMask;
    private float timerTocco;
    private bool toccato;
    private bool isLaunching;
    public AudioClip applausi;
    public AudioClip lancio;
    public AudioClip conficcato;
    public TrailRenderer scia;
    private void Start()
    {
        posizioneIniziale = freccetta.transform.position;
        rotazioneIniziale = freccetta.transform.rotation;
        ombra.SetActive(false);
        scia.emitting = false;
    }

    /// <summary>
    /// A press on the dart (a ray from teleCamera through layerMask that meets colliderFreccetta)
    /// takes it; letting go after a flick upwards throws it, the flick measured in screen heights.
    /// </summary>
    private void Update()
    {
        inputGiu = Input.GetMouseButtonDown(0);
        inputSu = Input.GetMouseButtonUp(0);
        inputOn = Input.GetMouseButton(0);
        inputPosition = Input.mousePosition;
        if (isLaunching)
            return;

        if (inputGiu)
        {
            toccato = Physics.Raycast(teleCamera.ScreenPointToRay(inputPosition), out RaycastHit hit, Mathf.Infinity, layerMask) && hit.collider == colliderFreccetta;
            posToccoIniziale = inputPosition;
            timerTocco = 0f;
        }
        if (toccato && inputOn)
            timerTocco += Time.deltaTime;
        if (toccato && inputSu)
        {
            toccato = false;
            posToccoFinale = inputPosition;
            deltaLancio = (posToccoFinale - posToccoIniziale) / Screen.height;
            if (deltaLancio.y > 0f)
                StartCoroutine(Lancio());
        }
    }

    /// <summary>
    /// This returns an IEnumerator, so it spans frames only when started with StartCoroutine.
    /// The dart flies at velocita, arching by curvaY, to the board: sideways by the flick's x
    /// (centre for a straight flick), up by its length (centre for half a screen). It sticks with
    /// its sound and shadow; inside the board, applause.
    /// </summary>
    private IEnumerator Lancio()
    {
        isLaunching = true;
        numTocchi++;
        AudioManager.Instance.Play(lancio);
        scia.emitting = true;

        float u = 0.5f + deltaLancio.x;
        float v = deltaLancio.y;
        Vector3 arrivo = new Vector3(Mathf.LerpUnclamped(sinistra.position.x, destra.position.x, u), Mathf.LerpUnclamped(sotto.position.y, sopra.position.y, v), target.position.z);
        Vector3 partenza = freccetta.transform.position;
        float durata = Vector3.Distance(partenza, arrivo) / velocita;
        for (float t = 0f; t < 1f; t += Time.deltaTime / durata)
        {
            freccetta.transform.position = Vector3.Lerp(partenza, arrivo, t) + Vector3.up * curvaY.Evaluate(t);
            yield return null;
        }
        freccetta.transform.position = arrivo;
        scia.emitting = false;
        AudioManager.Instance.Play(conficcato);
        AttivaOmbra();
        if (u >= 0f && u <= 1f && v >= 0f && v <= 1f)
            AudioManager.Instance.Play(applausi);
    }

    private void AttivaOmbra()
    {
        ombra.SetActive(true);
        ombra.transform.position = freccetta.transform.position;
    }

    /// <summary>
    /// Puts the dart back to its start for the next throw.
    /// </summary>
    public void RiprendiFreccetta()
    {
        StopAllCoroutines();
        freccetta.transform.SetPositionAndRotation(posizioneIniziale, rotazioneIniziale);
        ombra.SetActive(false);
        scia.emitting = false;
        scia.Clear();
        isLaunching = false;
    }
}
