/*
 * Drives a looping day-night scene and a few tappable props. Update advances oraDelGiorno, a 0–1
 * fraction of the cycle, and Aggiorna maps it onto the sun and moon, material, sky and darkness
 * colours, stars, ambient volumes and clouds, and ticks the clock. The clock, cup, radio and
 * parasol answer touch handlers that take a Tocco; pressing and releasing the clock bracket a drag
 * that scrubs the time of day. timerSecondi is shared: the cloud check, the clock tick and both
 * parasol branches read or write it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerSeaview : MonoBehaviour {
    [Header("A"), Range(0f, 1f)]
    public float oraDelGiorno = 0.5f;
    public float rotazioneMassimaAngolo = -180f;
    /// <summary>
    /// Seconds per full cycle: with 20, Update raises oraDelGiorno by 1/20 per second. It also
    /// divides scroll and drag scrubbing and scales each clock tick.
    /// </summary>
    public float modificatoreTempoOrologio = 20f;
    private float rotazioneAccumulata;

    [Header("Super two")]
    public Transform sole;
    public Transform luna;
    public AnimationCurve curvaRiflessoSole;
    public AnimationCurve curvaRiflessoLuna;
    public AnimationCurve curvaMovimentoSole;
    public Transform posizioneSoleBassoSinistra, posizioneSoleAltoDestra;
    public Gradient gradienteCieloBasso, gradienteCieloAlto;
    public Material materialeCielo, materialeRiflessoSole, materialeRiflessoLuna;
    public ParticleSystem stelle;

    public AudioSource suonoNotte, suonoGiorno;
    public AnimationCurve curvaSuonoNotte, curvaSuonoGiorno;
    public float volumeAudioSottofondo = 0.4f;

    public Transform nuvola, nuvolaPiccola, posizionePartenzaNuvola, posizioneArrivoNuvola;

    public AnimationCurve curvaBuio;
    public Image buio;

    public Gradient coloreMateriali;
    public Material[] listaMateriali;
    private bool[] isMaterialeTrasparente;

    [Header("Clock")]
    public Transform orologio;
    public Transform lancettaOre;
    public Transform lancettaMinuti;
    public Transform lancettaSecondi;
    public Transform pernoOrologio;
    public AudioSource suonoIngranaggio;
    public AudioClip[] suonoTicchettio;
    public float velocitaLerpSuonoIngranaggio = 2f;
    private float ingranaggioVolumeDesiderato;
    private float ingranaggioPitchDesiderato;

    [Header("Radio")]
    public Transform radio;
    public bool isSuonando;

    public SquashStretch squashRadio;
    public ParticleSystem particelleRadio;
    public AudioSource audioRadio;
    public AudioClip suonoPulsanteRadio;

    [Header("Cup")]
    public Transform tazza;
    public AudioClip[] suoniSipping;
    public Transform liquidoTazza;
    public Transform posizioneLiquidoInBasso;
    public Transform posizioneLiquidoInAlto;
    public float velocitaLerpLiquidoTazza = 10f;
    public float velocitaRiempimentoLiquidoTazza = 3f;
    public float percentualeRisucchioTazza = 0.8f;
    [SerializeField, ReadOnly]
    private float posizioneVolutaLiquidoTazza;
    [SerializeField, ReadOnly]
    private float posizioneLiquidoTazza;

    [Header("Parasol")]
    public Animation animazioneOmbrellone;
    public AnimationClip animazioneOmbrelloneApri;
    public AnimationClip animazioneOmbrelloneChiudi;
    public Transform ombraOmbrellone;
    public AudioClip suonoApriOmbrellone, suonoChiudiOmbrellone;

    [SerializeField, ReadOnly]
    private bool isOmbrelloneAperto;

    private ParticleSystem.EmissionModule moduloEmissioneStelle;
    private float emissioneStelleMassima;
    private float randomNuvole;
    private float timerSecondi, timerMinuti;
    private Vector3 vettoreAngoloOrologio, vettoreAngoloOrologioOld;
    private bool isSpostandoOra;

    void Start() {
        // 90 / 15 is integer division giving exactly 6; at 15:30 the clock turns to -90 on z and
        // timerMinuti starts at 180.
        const float gradiQuadrante = 90 / 15;

        posizioneVolutaLiquidoTazza = Random.Range(0, 360);

        // Captured before Aggiorna lowers the star rate, so it is the top value the rate fades
        // from.
        emissioneStelleMassima = stelle.emission.rateOverTimeMultiplier;
        moduloEmissioneStelle = stelle.emission;
        vettoreAngoloOrologio = orologio.eulerAngles;

        System.DateTime adesso = System.DateTime.Now;
        float ore = adesso.Hour;
        float minuti = adesso.Minute;

        orologio.eulerAngles = new Vector3(orologio.eulerAngles.x, orologio.eulerAngles.y, ore * -gradiQuadrante);
        timerMinuti = minuti * gradiQuadrante;

        // Transparency is read once, before Aggiorna overwrites the materials' alpha.
        isMaterialeTrasparente = new bool[listaMateriali.Length];
        for(int i = 0; i < listaMateriali.Length; i++) {
            isMaterialeTrasparente[i] = listaMateriali[i].color.a < 1f;
        }

        Aggiorna();
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.F)) {
            Screen.fullScreen = !Screen.fullScreen;
        }

        oraDelGiorno += Time.deltaTime / modificatoreTempoOrologio;
        // Mathf.Repeat wraps into [0,1), which also folds back a negative or above-1 value left by
        // scrubbing.
        oraDelGiorno = Mathf.Repeat(oraDelGiorno, 1f);

        Aggiorna();
    }

    private void Aggiorna() {
        // Three clocks from oraDelGiorno: tempo reaches 1 at midcycle and holds, secondoTempo runs
        // 0 to 2 over the cycle, terzoTempo reaches 1 at one third. At 0.25 they are 0.5, 0.5 and
        // 0.75.
        float tempo = Mathf.Min(1f, oraDelGiorno * 2f);
        float secondoTempo = Mathf.Lerp(0, 2f, oraDelGiorno);
        float terzoTempo = Mathf.Min(1f, Mathf.Lerp(0, 3f, oraDelGiorno));

        float rotazione = Mathf.Lerp(0, rotazioneMassimaAngolo, oraDelGiorno);
        // Rotate is relative, so only the change since the last frame is applied;
        // rotazioneAccumulata keeps the total turn equal to the absolute target, and when the
        // cycle wraps from near 1 to 0 the difference of about +180 turns the sun back.
        sole.Rotate(0f, rotazione - rotazioneAccumulata, 0f, Space.Self);
        // The moon takes the sun's rotation turned a further 180 degrees about y.
        luna.rotation = sole.rotation * Quaternion.Euler(0f, 180f, 0f);
        rotazioneAccumulata = rotazione;

        materialeRiflessoSole.color = new Color(
            materialeRiflessoSole.color.r,
            materialeRiflessoSole.color.g,
            materialeRiflessoSole.color.b,
            curvaRiflessoSole.Evaluate(tempo)
        );

        materialeRiflessoLuna.color = new Color(
            materialeRiflessoLuna.color.r,
            materialeRiflessoLuna.color.g,
            materialeRiflessoLuna.color.b,
            curvaRiflessoLuna.Evaluate(tempo)
        );

        sole.position = Vector3.Lerp(
            posizioneSoleBassoSinistra.position,
            posizioneSoleAltoDestra.position,
            curvaMovimentoSole.Evaluate(tempo)
        );

        Color coloreMateriali = this.coloreMateriali.Evaluate(secondoTempo);

        for(int i = 0; i < listaMateriali.Length; i++) {
            listaMateriali[i].SetColor("_Color", coloreMateriali);

            // Material.color writes the same _Color property, so for materials found transparent
            // in Start the alpha is replaced by its complement: a gradient alpha of 0.2 becomes
            // 0.8.
            if(isMaterialeTrasparente[i]) {
                listaMateriali[i].color = new Color(coloreMateriali.r, coloreMateriali.g, coloreMateriali.b, 1f - coloreMateriali.a);
            }
        }

        materialeCielo.SetColor("_LowColor", gradienteCieloBasso.Evaluate(secondoTempo));
        materialeCielo.SetColor("_HighColor", gradienteCieloAlto.Evaluate(secondoTempo));

        // The moon's first child grows from zero to full size over the first third of the cycle,
        // then stays full.
        luna.GetChild(0).localScale = new Vector3(terzoTempo, terzoTempo, terzoTempo);

        var star = stelle.emission;
        // Mathf.Lerp clamps its factor, so the star rate fades linearly to zero by midcycle and
        // stays off for the second half; at 0.25 it is half the maximum.
        star.rateOverTimeMultiplier = Mathf.Lerp(emissioneStelleMassima, 0f, secondoTempo);

        suonoNotte.volume = (1 - curvaSuonoNotte.Evaluate(secondoTempo)) * volumeAudioSottofondo;
        suonoGiorno.volume = (1 - curvaSuonoGiorno.Evaluate(secondoTempo)) * volumeAudioSottofondo;

        // The big cloud jumps only when the day curve is near its top and timerSecondi has run
        // out. It uses the randomNuvole drawn on the previous jump (0 on the first, the start
        // anchor), then draws the next wait of 1 to 5 seconds and a new fraction of 0.9 to 1.
        if(curvaSuonoGiorno.Evaluate(secondoTempo) > 0.99f && timerSecondi <= 0f) {
            nuvola.position = Vector3.Lerp(posizionePartenzaNuvola.position, posizioneArrivoNuvola.position, randomNuvole);
            timerSecondi = Random.Range(1f, 5f);
            randomNuvole = Random.Range(0.9f, 1f);
        }

        // Decremented here every frame and again in the clock branch below whenever the time is
        // not being scrubbed.
        timerSecondi -= Time.deltaTime;

        if(curvaSuonoGiorno.Evaluate(secondoTempo) > 0.9f && timerMinuti <= 0f) {
            nuvolaPiccola.position = Vector3.Lerp(posizionePartenzaNuvola.position, posizioneArrivoNuvola.position, randomNuvole);
            // timerMinuti starts from minuti * 6 set in Start; each new wait is a random factor in
            // -1..1 times a whole number from 45 to 599.
            timerMinuti = Random.insideUnitSphere.x * Random.Range(45, 60 * 10);
        }

        timerMinuti -= Time.deltaTime;

        buio.color = new Color(buio.color.r, buio.color.g, buio.color.b, curvaBuio.Evaluate(secondoTempo));

        // Orologio gestione

        if(Input.GetMouseButton(1) || isSpostandoOra) {
            // While the right mouse button is held, the scroll wheel scrubs the time of day and
            // the clock stops ticking; while the clock is held, the drag scrubs it (OnKeepOrologio).
            oraDelGiorno -= (Input.GetAxis("Mouse ScrollWheel") / modificatoreTempoOrologio);
        } else {
            // Together with the decrement above, timerSecondi falls by twice the frame time per
            // frame in this branch.
            timerSecondi -= Time.deltaTime;

            if(timerSecondi <= 0f) {
                timerSecondi = 6f;
                suonoIngranaggio.PlayOneShot(suonoTicchettio[Random.Range(0, suonoTicchettio.Length)]);

                const float gradiQuadrante = 90 / 15;
                // With modificatoreTempoOrologio at 20, each tick turns the clock back 6 * 20 / 4
                // = 30 degrees on z.
                float rotazioneTempo = gradiQuadrante * modificatoreTempoOrologio / 4f;

                orologio.eulerAngles = new Vector3(orologio.eulerAngles.x,
                    orologio.eulerAngles.y, orologio.eulerAngles.z - rotazioneTempo);
            }
        }
    }

    /// <summary>
    /// A sip: a random sipping sound, the liquid sinks by percentualeRisucchioTazza of the cup and
    /// then fills back up.
    /// </summary>
    public void OnPressTazza() {
        suonoIngranaggio.PlayOneShot(suoniSipping[Random.Range(0, suoniSipping.Length)]);
        // With percentualeRisucchioTazza at 0.8 the target drops to 0.2.
        posizioneVolutaLiquidoTazza = 1f - percentualeRisucchioTazza;
        // Stopping by name before starting keeps a single RiempiTazza running, since both calls
        // use the string form.
        StopCoroutine("RiempiTazza");
        StartCoroutine("RiempiTazza");
    }

    System.Collections.IEnumerator RiempiTazza() {
        // Each frame the target creeps toward full at 1 / velocitaRiempimentoLiquidoTazza per
        // second (3 s from empty, 2.4 s from 0.2) while the shown level closes a deltaTime *
        // velocitaLerpLiquidoTazza share of its gap; the loop ends once the level passes 0.999.
        while(posizioneLiquidoTazza < 0.999f) {
            posizioneVolutaLiquidoTazza = Mathf.MoveTowards(posizioneVolutaLiquidoTazza, 1f, Time.deltaTime / velocitaRiempimentoLiquidoTazza);
            posizioneLiquidoTazza = Mathf.Lerp(posizioneLiquidoTazza, posizioneVolutaLiquidoTazza, Time.deltaTime * velocitaLerpLiquidoTazza);
            liquidoTazza.position = Vector3.Lerp(posizioneLiquidoInBasso.position, posizioneLiquidoInAlto.position, posizioneLiquidoTazza);
            yield return null;
        }
    }

    public void OnPressRadio(Tocco tocco) {
        // Only switching on gives feedback: a squash, 20 particles and the button click; switching
        // off just clears the flag.
        if(!isSuonando) {
            squashRadio.PlayOneShot();
            particelleRadio.Emit(20);
            audioRadio.PlayOneShot(suonoPulsanteRadio);

            isSuonando = true;
        } else {
            isSuonando = false;
        }
    }

    public void OnPressOmbrellone(Tocco tocco) {
        // 360 / 12 / 10 is 3, so both branches set the shared timerSecondi to 0.75, and the next
        // clock tick comes once it runs down from there.
        const float gradi6Ore = 360 / 12f / 10f;

        if(isOmbrelloneAperto) {
            animazioneOmbrellone.clip = animazioneOmbrelloneChiudi;
            // Stop before Play restarts the newly assigned clip from its start even if the other
            // clip is mid-play.
            animazioneOmbrellone.Stop();
            animazioneOmbrellone.Play();

            // The shadow is hidden by zero scale while closed and shown at 1.25 when open.
            ombraOmbrellone.localScale = Vector3.zero;

            isOmbrelloneAperto = false;
            // The radio particles' object is active only while the parasol is open.
            particelleRadio.gameObject.SetActive(false);

            suonoIngranaggio.PlayOneShot(suonoChiudiOmbrellone);

            timerSecondi = gradi6Ore / 4;
        } else {
            animazioneOmbrellone.clip = animazioneOmbrelloneApri;
            animazioneOmbrellone.Stop();
            animazioneOmbrellone.Play();

            ombraOmbrellone.localScale = new Vector3(1.25f, 1.25f, 1.25f);

            isOmbrelloneAperto = true;
            particelleRadio.gameObject.SetActive(true);

            suonoIngranaggio.PlayOneShot(suonoApriOmbrellone);

            timerSecondi = gradi6Ore / 4;
        }
    }

    public void OnPressOrologio(Tocco tocco) {
        // Stays set until OnReleaseOrologio; Aggiorna reads it to take the scrub branch instead of
        // ticking.
        isSpostandoOra = true;
    }

    public void OnKeepOrologio(Tocco tocco) {
        // Each call moves the pivot halfway to the touch point, so it trails the finger; with
        // modificatoreTempoOrologio at 20, a drag of 0.5 world units upward sets the time back by
        // 0.025.
        pernoOrologio.position = Vector3.Lerp(pernoOrologio.position, tocco.posizioneMondo, 0.5f);
        // The drag's upward movement scrubs the time of day back, as the scroll wheel does.
        oraDelGiorno -= tocco.deltaPosizioneMondo.y / modificatoreTempoOrologio;
    }

    public void OnReleaseOrologio(Tocco tocco) {
        // Clearing the flag lets Aggiorna resume ticking on the next frame.
        isSpostandoOra = false;
    }
}
