/*
 * Runs a floor-vacuuming scene: Start scatters dust grains from the pool and slides the vacuum in
 * from off-screen. While canTap is true, OnDrag moves and tilts the head inside the box bounded by
 * limiteAltoSx (left, top) and limiteBassoDx (right, bottom), and Update straightens it, moves the
 * camera and counts the grains still active. The in and out slides clear canTap, so input and the
 * dust check stop while the vacuum moves. PremiPulsanteAvanti chains exit, new dust and entry,
 * guarded by isEntrando and isUscendo.
 */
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
    /// <summary>
    /// Fraction of the pool that may stay active and still count as clean, e.g. 0.1 with 200 grains
    /// allows up to 20.
    /// </summary>
    public float sogliaControlloPolvere;

    [ReadOnly] public bool canTap;

    /// <summary>
    /// Kept within -1..1 by OnDrag: -1 gives the inclinazioneSinistra rotation, 1 gives
    /// inclinazioneDestra.
    /// </summary>
    [ReadOnly] public float inclinazione;

    public float larghezzaAspirapolvere;
    public float lunghezzaDavantiAspirapolvere;
    public float lunghezzaDietroAspirapolvere;

    public Vector2 intervalloGrandezzaGranelli;

    /// <summary>
    /// True while a slide coroutine runs, so PremiPulsanteAvanti cannot start a second sequence on
    /// top of it.
    /// </summary>
    bool isEntrando = false;
    bool isUscendo = false;

    /// <summary>
    /// Seconds since the last dust count.
    /// </summary>
    float timerControllo;

    [SerializeField, ReadOnly]
    bool pulito = false;

    [Header("Puntatori esterni")]
    public Transizione bottoneAvanti;
    public Transform rulloAspirapolvere;
    public GameObject aspiratore;
    public PoolSystem pool;
    public Transform corpoAspirapolvere, testaAspirapolvere, inclinazioneSinistra, inclinazioneDestra, limiteAltoSx, limiteBassoDx, posizioneAspirapolvereFuori, posizioneAspirapolvereDentro, 
        posizioneTelecameraSX, posizioneTelecameraDX, posizioneTelecameraCentro, telecamera;
    #region
    [SerializeField, ButtonInspector, EnableInPlayMode]
    bool inspector_bottone_29;

    [SerializeField, ButtonInspector, EnableInPlayMode]
    bool inspector_bottone_30;
    #endregion

    void Start() {
        Sporca();
        EntraAspirapolvere();
    }

    public void Inizializza() {
        StartCoroutine(InizializzaCoroutine());
    }
    /// <summary>
    /// Waits for the PipelineParallax instance, then shifts both points right by half of (back
    /// length minus front length), e.g. back 2 and front 1 give +0.5.
    /// </summary>
    IEnumerator InizializzaCoroutine() {
        yield return new WaitUntil(()=> PipelineParallax.I != null);
        posizioneAspirapolvereDentro.transform.position = PipelineParallax.I.GetPointFromScreenPoint(ScreenPoint.RIGHT, ScreenPosition.CENTER_OUT);
        posizioneAspirapolvereDentro.transform.position += new Vector3((lunghezzaDietroAspirapolvere - lunghezzaDavantiAspirapolvere) / 2, 0, 0);
        posizioneAspirapolvereFuori.transform.position = PipelineParallax.I.GetPointFromScreenPoint(ScreenPoint.RIGHT, ScreenPosition.RIGHT_OUT);
        posizioneAspirapolvereFuori.transform.position += new Vector3((lunghezzaDietroAspirapolvere - lunghezzaDavantiAspirapolvere) / 2, 0, 0);
    }

    /// <summary>
    /// Scatters a new pool of dust between the limits, each grain at a size within
    /// intervalloGrandezzaGranelli.
    /// </summary>
    public void Sporca() {
        pulito = false;
        pool.Inizializza(() => {
            foreach (GameObject granello in pool.oggettiPool) {
                // limiteAltoSx gives the lowest x and highest y, limiteBassoDx the highest x and
                // lowest y; every grain takes limiteAltoSx's z.
                granello.transform.position = new Vector3(Random.Range(limiteAltoSx.position.x, limiteBassoDx.position.x), Random.Range(limiteBassoDx.position.y, limiteAltoSx.position.y), limiteAltoSx.position.z);
                granello.transform.localScale = Vector3.one * Random.Range(intervalloGrandezzaGranelli.x, intervalloGrandezzaGranelli.y);
                granello.SetActive(true);
            }
        });
    }

    public void EsciAspirapolvere() {
        StartCoroutine(EsciAspirapolvereCoroutine());
    }
    /// <summary>
    /// The vacuum stops sucking and slides out of the screen.
    /// </summary>
    public IEnumerator EsciAspirapolvereCoroutine() {
        isUscendo = true;
        canTap = false;
        aspiratore.SetActive(false);
        // MoveTowards returns the target once it lies within one step, so the loop ends on
        // arrival.
        while (corpoAspirapolvere.position != posizioneAspirapolvereFuori.position) {
            corpoAspirapolvere.position = Vector3.MoveTowards(corpoAspirapolvere.position, posizioneAspirapolvereFuori.position, velocitaUscitaAspirapolvere * Time.deltaTime);
            yield return null;
        }
        isUscendo = false;
    }

    public void EntraAspirapolvere() {
        StartCoroutine(EntraAspirapolvereCoroutine());
    }
    /// <summary>
    /// Takes the in and out points from the screen, then the vacuum slides in from outside and
    /// starts sucking.
    /// </summary>
    public IEnumerator EntraAspirapolvereCoroutine() {
        isEntrando = true;
        // The points are recomputed on every entry, before the body is snapped outside.
        yield return InizializzaCoroutine();
        corpoAspirapolvere.position = posizioneAspirapolvereFuori.position;
        while (corpoAspirapolvere.position != posizioneAspirapolvereDentro.position) {
            corpoAspirapolvere.position = Vector3.MoveTowards(corpoAspirapolvere.position, posizioneAspirapolvereDentro.position, velocitaEntrataAspirapolvere * Time.deltaTime);
            yield return null;
        }
        // Suction and input start only after the vacuum has fully arrived.
        aspiratore.SetActive(true);
        isEntrando = false;
        canTap = true;
    }

    /// <summary>
    /// The head straightens back, the camera follows it to the left, centre or right third, and
    /// once a second the dust is counted: when no more than sogliaControlloPolvere of it is left
    /// the floor is clean and the forward button shows.
    /// </summary>
    void Update() {
        if (!canTap) return;
        inclinazione = Mathf.MoveTowards(inclinazione, 0, velocitaRitornoInclinazione * Time.deltaTime);
        // Maps tilt -1..1 to 0..1, so a tilt of 0 sits halfway between the two rotations.
        testaAspirapolvere.rotation = Quaternion.Lerp(inclinazioneSinistra.rotation, inclinazioneDestra.rotation, (inclinazione + 1) / 2);

        // With limits at x -6 and 6, terzo is 4: the camera goes left below -2, right above 2,
        // centre otherwise.
        float terzo = (limiteBassoDx.position.x - limiteAltoSx.position.x) / 3;
        Transform posizioneTelecamera = posizioneTelecameraCentro;
        if (testaAspirapolvere.position.x < limiteAltoSx.position.x + terzo) posizioneTelecamera = posizioneTelecameraSX;
        else if (testaAspirapolvere.position.x > limiteBassoDx.position.x - terzo) posizioneTelecamera = posizioneTelecameraDX;
        // Covers a share of the remaining distance each frame, so the camera slows as it nears its
        // target.
        telecamera.position = Vector3.Lerp(telecamera.position, posizioneTelecamera.position, velocitaMovimentoTelecamera * Time.deltaTime);

        timerControllo += Time.deltaTime;
        // Counts at most once a second and stops once clean until Sporca clears pulito.
        if (timerControllo < 1 || pulito || pool.oggettiPool == null) return;
        timerControllo = 0;
        int rimasti = 0;
        foreach (GameObject granello in pool.oggettiPool)
            if (granello != null && granello.activeSelf) rimasti++;
        if (rimasti <= sogliaControlloPolvere * pool.oggettiPool.Length) {
            pulito = true;
            bottoneAvanti.Appari();
        }
    }

    /// <summary>
    /// The vacuum goes out, the floor gets dirty again and the vacuum comes back in.
    /// </summary>
    public void PremiPulsanteAvanti() {
        if (isEntrando || isUscendo) return;
        bottoneAvanti.Scompari();
        StartCoroutine(Avanti());

        // canTap stays false from the exit until the entry ends, so no input reaches the head
        // during the sequence.
        IEnumerator Avanti() {
            yield return EsciAspirapolvereCoroutine();
            Sporca();
            yield return EntraAspirapolvereCoroutine();
        }
    }

    /// <summary>
    /// The head follows the drag inside the limits, tilting the way it goes, and the roller turns
    /// with the distance.
    /// </summary>
    public void OnDrag(Tocco tocco) {
        if (!canTap) return;
        Vector3 posizione = testaAspirapolvere.position + tocco.deltaPosizioneMondo;
        posizione.x = Mathf.Clamp(posizione.x, limiteAltoSx.position.x, limiteBassoDx.position.x);
        posizione.y = Mathf.Clamp(posizione.y, limiteBassoDx.position.y, limiteAltoSx.position.y);
        // The clamped movement, so pushing against a limit gives neither tilt nor roll.
        Vector3 spostamento = posizione - testaAspirapolvere.position;
        testaAspirapolvere.position = posizione;
        inclinazione = Mathf.Clamp(inclinazione + spostamento.x * velocitaInclinazione, -1, 1);
        // One full roller turn per world unit travelled.
        rulloAspirapolvere.Rotate(spostamento.magnitude * 360, 0, 0);
    }
}
