using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;

public class Aspirapolvere : MonoBehaviour {

    [Header("Velocità movimenti")]
    public float velocitaRitornoInclinazione;
    public float velocitaInclinazione;
    public float velocitaUscitaAspirapolvere;
    public float velocitaEntrataAspirapolvere;
    public float velocitaMovimentoTelecamera;
    public float sogliaControlloPolvere;

    [ReadOnly] public bool canTap;

    [ReadOnly] public float inclinazione;

    public float larghezzaAspirapolvere;
    public float lunghezzaDavantiAspirapolvere;
    public float lunghezzaDietroAspirapolvere;

    public Vector2 intervalloGrandezzaGranelli;

    bool isEntrando = false;
    bool isUscendo = false;

    float timerControllo;

    [SerializeField, ReadOnly]
    bool pulito = false;

    [Header("Puntatori esterni")]
    public Transizione bottoneAvanti;
    public Transform rulloAspirapolvere;
    public GameObject aspiratore;
    public PoolSystem pool;
    /// <summary>
    /// Left and right tilt targets, screen limits, the in and out positions and the camera targets
    /// must all be assigned in the inspector.
    /// </summary>
    public Transform corpoAspirapolvere, testaAspirapolvere, inclinazioneSinistra, inclinazioneDestra, limiteAltoSx, limiteBassoDx, posizioneAspirapolvereFuori, posizioneAspirapolvereDentro, 
        posizioneTelecameraSX, posizioneTelecameraDX, posizioneTelecameraCentro, telecamera;
    #region
    [SerializeField, ButtonInspector, EnableInPlayMode]
    bool inspector_bottone_29;

    [SerializeField, ButtonInspector, EnableInPlayMode]
    bool inspector_bottone_30;
    #endregion

    void Start() {
    }

    public void Inizializza() {
    }
    IEnumerator InizializzaCoroutine() {
        // Waits for the parallax singleton, because both screen points below are read from it and
        // would fail if it did not exist yet.
        yield return new WaitUntil(()=> PipelineParallax.I != null);
        posizioneAspirapolvereDentro.transform.position = PipelineParallax.I.GetPointFromScreenPoint(ScreenPoint.RIGHT, ScreenPosition.CENTER_OUT);
        // Shifts the rest point by half the difference between rear and front length, so the body
        // is centred on the screen edge point rather than on its pivot. Example: rear 3, front 1
        // gives +1 on x.
        posizioneAspirapolvereDentro.transform.position += new Vector3((lunghezzaDietroAspirapolvere - lunghezzaDavantiAspirapolvere) / 2, 0, 0);
        posizioneAspirapolvereFuori.transform.position = PipelineParallax.I.GetPointFromScreenPoint(ScreenPoint.RIGHT, ScreenPosition.RIGHT_OUT);
        // The same offset as for the inside position, so both positions differ only by the screen
        // point and the slide keeps the same alignment.
        posizioneAspirapolvereFuori.transform.position += new Vector3((lunghezzaDietroAspirapolvere - lunghezzaDavantiAspirapolvere) / 2, 0, 0);
    }

    public void Sporca() {
    }

    public void EsciAspirapolvere() {
    }
    public IEnumerator EsciAspirapolvereCoroutine() {
        yield return null;
    }

    public void EntraAspirapolvere() {
    }
    public IEnumerator EntraAspirapolvereCoroutine() {
        yield return null;
    }

    void Update() {
    }
    public void PremiPulsanteAvanti() {
    }

    public void OnDrag(Tocco tocco) {
    }
}
