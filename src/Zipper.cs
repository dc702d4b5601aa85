/*
 * Drives a zipper toy: a touched pull slides toward a lower limit, and reaching that limit ends
 * the pull and plays the end animation. After a delay, unless locked, it picks a new random limit
 * and colour, then returns the pull. Touch callbacks set the touched and input flags that Update
 * reads. ResetCerniera restarts the pull and a looping sound coroutine, which FineCerniera later
 * stops. The inertia fields drive a short snap-back motion once input is disabled.
 */
using System;
using UnityEngine;
using System.Collections;

public class Zipper : MonoBehaviour
{
    // Parametri
    [Range(-1.2f, -2.8f)]
    public float range;
    public Color[] colori;
    public Material materiale;

    // Parametri modello
    public Transform container;
    public Animation myAnimation;
    public Animation myAnimation2;
    public Transform pirulinoChiuso;
    public Transform pirulinoAperto;
    public Transform pirulino;
    public Transform catena;
    public Transform catenaSu;
    public Transform catenaGiu;
    public Transform fineCatena;

    // Stati
    private bool pirulinoToccato;
    public float velocitaGravita;
    private bool canInput;
    private Quaternion rotazioneLasciato;
    private bool isFineCerniera;

    // Limiti
    public Transform limiteGiu; // Dove si ferma la cerniera
    /// <summary>
    /// EntraZipper sets this; while it is true, CambiaRange leaves the limit and colour unchanged.
    /// </summary>
    private bool nonCambiare;

    // Audio
    public AudioClip suono;
    public AudioSource altoparlante;
    public AudioSource altoparlante2;

    // Rumore
    private float accumulatoreRumore;
    public float sogliaRumore;

    private int dentiFatti;
    private float vecchiaDirezione;

    private Coroutine coroutineSuono;

    public TextMesh scrittaPunti;

    // Punteggio
    private int cerniereTirate;

    // Fisica conservativa
    private float distanzaDaPercorrere;
    private float velocitaInerzia;

    private void Start()
    {
        // Remaps range from [-1.2, -2.8] to [-1, -1.8] and negates the result, so range -1.2 puts
        // the limit at x 1 and range -2.8 puts it at x 1.8.
        limiteGiu.localPosition = new Vector3(-(float)Utils.Maths.Remap(range, -1.2f, -2.8f, -1f, -1.8f), limiteGiu.localPosition.y, limiteGiu.localPosition.z);
        fineCatena.localPosition = new Vector3(0, limiteGiu.localPosition.y, -1.04129f);
    }

    private void Update()
    {
        if (pirulinoToccato)
        {
            // Each frame, eases the pull toward y 0 at a rate scaled by velocitaGravita.
            pirulinoAperto.localPosition = Vector3.Lerp(pirulinoAperto.localPosition, new Vector3(-2, 0, 0), velocitaGravita * Time.deltaTime);

            if (canInput)
            {
                if (pirulinoAperto.localPosition.y <= limiteGiu.localPosition.y)
                {
                    distanzaDaPercorrere = 0.25f;
                    velocitaInerzia = 5f;

                    FineCerniera();
                    // FineCerniera has already set isFineCerniera, so the threshold branch in
                    // Rumore cannot fire from this call.
                    Rumore(distanzaDaPercorrere);

                    canInput = false;
                    pirulinoAperto.localPosition = new Vector3(-2, limiteGiu.localPosition.y, 0);
                }
            }
            else
            {
                // Without input, the remaining distance falls by the current speed. At 60 fps,
                // starting from 0.25 with speed 5, it reaches 0.167; the speed then becomes 10,
                // which brings it to 0 on the next frame.
                distanzaDaPercorrere = Mathf.Max(0f, distanzaDaPercorrere - velocitaInerzia * Time.deltaTime);
                // This doubles the speed every frame until the remaining distance reaches zero,
                // where it stays.
                if (distanzaDaPercorrere > 0f) velocitaInerzia += velocitaInerzia;

                // Distance 0.25 maps to y -1.8 and distance 0 maps to y -1, so the pull and the
                // container rise to -1 as the distance runs out.
                pirulinoAperto.localPosition = new Vector3(-2, (float)Utils.Maths.Remap(distanzaDaPercorrere, 0, 0.25f, -1, -1.8f), 0);
                container.localPosition = new Vector3(0, (float)Utils.Maths.Remap(distanzaDaPercorrere, 0, 0.25f, -1, -1.8f), 0);
            }
        }
    }

    public void ResetCerniera()
    {
        RenneNix.Mobile.MobileAdmobSample.ShowInterstitial();
        pirulino.gameObject.SetActive(true);
        pirulinoAperto.gameObject.SetActive(false);
        catena.gameObject.SetActive(true);
        myAnimation2.Play("RitornaSopra");
        canInput = true;
        isFineCerniera = false;
        altoparlante2.Play();
        // The handle is kept so that FineCerniera can stop this loop.
        coroutineSuono = StartCoroutine(Suona());

        cerniereTirate++;
    }

    public void EntraZipper()
    {
        catenaSu.gameObject.SetActive(false);
        catenaGiu.gameObject.SetActive(true);
        velocitaGravita = 10;
        nonCambiare = true;

        Score.Instance.completaLevel(gameObject);
    }

    private void FineCerniera()
    {
        scrittaPunti.text = cerniereTirate.ToString();

        isFineCerniera = true;
        myAnimation.Play("CerniereToLimitDown");
        altoparlante2.Stop();
        StopCoroutine(coroutineSuono);
        StartCoroutine(FineCernieraCoroutine());
    }

    private IEnumerator FineCernieraCoroutine()
    {
        var anim = myAnimation.GetClip("CerniereToLimitDown");
        // Waits for the full clip length before changing the range, then waits two more seconds
        // before returning the pull.
        yield return new WaitForSeconds(anim.length);

        CambiaRange();
        yield return new WaitForSeconds(2f);
        RitornaPirulino();

    }

    private void RitornaPirulino()
    {
        RenneNix.Mobile.MobileAdmobSample.ShowInterstitial();
        pirulinoAperto.localPosition = new Vector3(-2, limiteGiu.localPosition.y, 0);

        pirulino.gameObject.SetActive(false);
        myAnimation2.Play("RitornaSotto");

        accumulatoreRumore = 0;
    }

    public void CambiaRange()
    {
        if (!nonCambiare)
        {
            RenneNix.Mobile.MobileAdmobSample.ShowInterstitial();
            container.localPosition = new Vector3(0, -1.2f, 0);
            range = UnityEngine.Random.Range(-1.2f, -2.8f);
            limiteGiu.localPosition = new Vector3(-(float)Utils.Maths.Remap(range, -1.2f, -2.8f, -1f, -1.8f), limiteGiu.localPosition.y, limiteGiu.localPosition.z);
            fineCatena.localPosition = new Vector3(0, limiteGiu.localPosition.y, -1.04129f);

            // The integer overload of Random.Range excludes the max, so the index stays within
            // colori.
            int colorIndex = UnityEngine.Random.Range(0, colori.Length);
            materiale.color = colori[colorIndex];
        }
    }

    public void MuoviPull(Tocco tocco)
    {
        if (canInput)
        {
            pirulinoToccato = true;
            EmissionFeedback.Instance.PlayFeedback(tocco.idTocco, pirulinoToccato);
        }
    }

    private void Rumore(float distanza)
    {
        if (dentiFatti < 3) return;

        // ValueDistribution.Catmullrom is sampled with points (0, 0.08) and (1, 0.83) at the given
        // distance, and the next line caps the result at 0.22.
        var temporary = ValueDistribution.Catmullrom((0f, 0.08f), (1f, 0.83f), distanza);
        var splatAmount = temporary > 0.22f ? 0.22f : temporary;

        accumulatoreRumore += splatAmount;
        Debug.Log(splatAmount);

        // Once enough noise has built up and the zipper is not at its end, a new range is drawn,
        // the tooth animation and sound play, and then the accumulator resets.
        if (accumulatoreRumore >= sogliaRumore && !isFineCerniera)
        {
            CambiaRange();

            myAnimation.Play("CerniereCard");
            altoparlante.Play();
            accumulatoreRumore = 0;
        }
    }

    private IEnumerator Suona()
    {
        // Loops until stopped: three tooth animations 0.65 seconds apart, about 1.95 seconds in
        // total, followed by one sound.
        while (true)
        {
            for (int i = 0; i < 3; i++)
            {
                myAnimation.Play("CerniereCard");
                yield return new WaitForSeconds(0.65f);
            }

            altoparlante.Play();
        }
    }

    public void LasciaPull(Tocco tocco)
    {
        pirulinoToccato = false;
        dentiFatti = 0;
        EmissionFeedback.Instance.StopFeedback(tocco.idTocco);
    }

    public void ToccaPull(Tocco tocco)
    {
        // Each tap toggles whether pulling and the end check in Update are active.
        if (canInput) canInput = false;
        else canInput = true;
    }
}
