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
    }

    private void Update()
    {
    }

    /// <summary>
    /// This returns an IEnumerator, so it spans frames only when started with StartCoroutine.
    /// </summary>
    private IEnumerator Lancio()
    {
        return default(IEnumerator);
    }

    private void AttivaOmbra()
    {
    }

    public void RiprendiFreccetta()
    {
    }
}
