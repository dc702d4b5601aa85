/*
 * Drives an alchemy minigame as a small state machine over Fase: the player drops ingredients into
 * a cauldron, the bellows then lower calore to zero, and the fluid phase animates the brew. The
 * public entry points (EntraFaseIngredienti, EntraFaseMantice, EsciFaseMantice, SoffiettoPremuto
 * and the touch handlers) start coroutines or change state, while Update only renders the current
 * phase through shared materials and particle emission. Each phase-change coroutine waits for the
 * camera move to finish before it sets faseAttuale. Inserted ingredient types pile up in
 * ingredientiInseriti until PremiPulsanteResetta clears them.
 */
using System.Runtime.CompilerServices;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Playables;



public class ControllerAlchemy : MonoBehaviour
{
    [Header("BOLLORE")]
    public float velocitaDiminuzioneCalore;
    public Vector2 intervalloFumoBollore;
    public Vector2 intervalloBolleBollore;
    public Vector2 intervalloVaporeBollore;

    public Vector3 offsetTocco;
    /// <summary>
    /// distanzaCalderone is the radius around posizioneCalderone within which a released ingredient
    /// counts as inserted.
    /// </summary>
    public float distanzaCalderone, velocitaLerpIngrediente;
    [ReadOnly]
    public TipoPozione tipoPozioneCreata;

    [Header("RISORSE")]
    public CambiaTrasformazione scriptCamera;
    public Transform telecamera;
    public Transizione pulsanteReset;
    [ReadOnly]
    public int ingredienteCorrente;
    [ReadOnly]
    public IngredienteAlchemy.TipoIngrediente[] ingredientiInseriti;
    [ReadOnly]
    [Header("POSIZIONI")]
    public IngredienteAlchemy ingredienteInMano;
    public Box boxIngredienti;
    public ParticleSystem particellaIngredienteLasciato;
    public AudioClip suonoIngredienteLasciato, suonoIngredientePreso, suonoIngredienteInserito;
    public Transform posizioneCalderone;
    public ParticleSystem particellaInserito;
    public Transizione settingIngredienti;

    [Header("MANTICE")]
    public ManticeAlchemy mantice;

    public Material materialeCarbone, materialeCalderone;
    public AudioSource suonoBollore;
    public ParticleSystem fumoBollore, bolleBollore, vaporeBollore;

    [Header("REFERENZE OGGETTI")]
    public Material materialeFluido, materialeWaterfall;
    public Transizione strutturaCappa, ombraCappa;

    public PlayableDirector directorTimeline;
    [ReadOnly]
    [Header("TIMELINE")]
    public GameObject pozioneCreata;
    [ReadOnly]
    public PozioneAlchemy pozioneCreataScript;
    public Transizione tappoPozione;
    public AudioClip suonoTappo;

    /// <summary>
    /// Indexed by the integer value of TipoPozione in SpawnaPozione, so its order must match that
    /// enum.
    /// </summary>
    public List<PozioneAlchemy> listaPozioni;

    [Header("DEBUG")]
    public Fase faseAttuale;
    /// <summary>
    /// Heat works downward: the bellows subtract from it, clamped to 0–100, and 0 means the
    /// cauldron is fully heated.
    /// </summary>
    [Range(0, 100)]
    public float calore;
    /// <summary>
    /// Set before the fluid coroutine starts, so a later bellows press at zero heat cannot start it
    /// a second time.
    /// </summary>
    bool calderoneScaldatoAlMassimo;

    private ParticleSystem.EmissionModule moduloEmissioneBolle, moduloEmissioneVapore, moduloEmissioneFumo;


    /// <summary>
    /// True while a phase-change coroutine runs; Update does nothing then, and the other transition
    /// coroutines wait for it to clear before starting.
    /// </summary>
    [HideInInspector]
    public bool isCambiandoFase;
    public void Start()
    {
        // EmissionModule is a struct handle onto the particle system, so it is cached here and
        // toggling enabled on the copy still affects the system.
        moduloEmissioneBolle = bolleBollore.emission;
        moduloEmissioneVapore = vaporeBollore.emission;
        moduloEmissioneFumo = fumoBollore.emission;

        materialeFluido.SetFloat("_InizioTrasparenza", 1000);

        // The hood and its shadow start hidden and are shown again when the bellows phase begins.
        strutturaCappa.Scompari();
        ombraCappa.Scompari();
    }
    public void Update()
    {
        if (isCambiandoFase)
            return;

        switch (faseAttuale)
        {

            case Fase.Ingredienti:

                // Pulses the coal between 0.4 and 1.0, a full cycle about every 1.26 seconds
                // (2π/5).
                materialeCarbone.SetFloat("_Tempo", Mathf.Sin(Time.time * 5) * 0.3f + 0.7f);
                materialeCalderone.SetColor("_Colore", materialeFluido.color);

                break;

            case Fase.Mantice:

                // Once a potion has been spawned, the phase, potion type and heat are logged every
                // frame; heat itself only changes through SoffiettoPremuto.
                bool quadratoAggiornato = pozioneCreata == null;
                if (!quadratoAggiornato)
                {
                    Debug.Log("Fase: " + faseAttuale.ToString() +
                        "\nTipo Pozione: " + tipoPozioneCreata +
                        "\nCalore: " + calore);
                }


                break;

            case Fase.Fluido:

                // Stirring rises as heat falls: calore 3 or more gives 0 and so 1, calore 0.8 or
                // less gives 2; for example calore 1.9 gives 0.5, which smooth-steps to 1.5.
                float proporzioneCalore = Mathf.InverseLerp(3, 0.8f, calore);
                float intensitàRimescolamento = Mathf.SmoothStep(1, 2, proporzioneCalore);
                materialeFluido.SetFloat("_MoltiplicatoreRimescolamento", intensitàRimescolamento);
                materialeCalderone.SetFloat("_MoltiplicatoreRimescolamento", intensitàRimescolamento);
                materialeWaterfall.SetFloat("_MoltiplicatoreRimescolamento", intensitàRimescolamento);
                materialeCarbone.SetFloat("_Tempo", materialeFluido.GetFloat("_Tempo"));

                // Transparency power is 10 at zero heat and lower as heat rises.
                materialeFluido.SetFloat("_PotenzaTrasparenza", 10 - calore);
                materialeCalderone.SetColor("_Colore", materialeFluido.color);

                // Smoke shows only while heat stays at exactly zero.
                calderoneScaldatoAlMassimo = calore == 0;

                moduloEmissioneFumo.enabled = calderoneScaldatoAlMassimo;

                break;

            case Fase.Boccetta:

                break;
        }

        // Any heat above zero turns the boiling smoke off; this local copy reaches the same
        // particle system as the cached module.
        if (calore > 0)
        {
            ParticleSystem.EmissionModule moduloEmissioneFumo = fumoBollore.emission;
            moduloEmissioneFumo.enabled = false;
        }

    }

    #region FASE INGREDIENTI
    public void EntraFaseIngredienti()
    {
        StartCoroutine(EntraFaseIngredientiCoroutine());
    }
    IEnumerator EntraFaseIngredientiCoroutine()
    {
        // The camera moves first; the phase only switches and the ingredient setting only appears
        // once isFermoCameraMovimento goes false.
        scriptCamera.CambiaCameraConOffset(4, -0.5f);
        yield return new WaitUntil(() => !scriptCamera.isFermoCameraMovimento);

        faseAttuale = Fase.Ingredienti;

        settingIngredienti.Appari();
    }
    public void PrendiIngrediente(IngredienteAlchemy ingrediente)
    {
        ingredienteInMano = ingrediente;

        // Keeps only the camera's yaw, so the held ingredient faces the same way as the view
        // without tilting.
        Vector3 rotazioneFinale = telecamera.eulerAngles;
        rotazioneFinale.x = 0;
        rotazioneFinale.z = 0;

        ingredienteInMano.StopMovimento();
        ingredienteInMano.transizione.Scompari();
        ingredienteInMano.PosizionaIngredienteInMano(telecamera, offsetTocco, rotazioneFinale);
        ingredienteInMano.DisabilitaRigidbody();

        // Particles for the held ingredient run at 15 per second until it is released.
        var moduloEmissione = particellaIngredienteLasciato.emission;
        moduloEmissione.enabled = true;
        moduloEmissione.rateOverTime = 15;
        AudioManager.Instance.Play(suonoIngredientePreso);
    }

    public void OnKeepIngrediente(Tocco tocco)
    {
        if (faseAttuale != Fase.Ingredienti)
            return;

        if (!settingIngredienti.gameObject.activeSelf)
            return;

        // Picking up needs the box to be followed, the bellows flag mettendoSolfo set and no phase
        // change running; the first item in the box is the one taken.
        if (!boxIngredienti.isFollowed || !mantice.mettendoSolfo || isCambiandoFase)
            return;

        PrendiIngrediente(boxIngredienti.ingredienti[0]);
    }
    public void OnReleaseIngrediente(Tocco tocco)
    {
        if (faseAttuale != Fase.Ingredienti)
            return;

        if (ingredienteInMano)
        {
            // The ingredient's transition plays its entry again as it is let go.
            ingredienteInMano.transizione.Appari();

            ingredienteInMano.RiabilitaRigidbody();
            ingredienteInMano.SmettiPosizioneInMano();
            // Let go within distanzaCalderone of the cauldron, the ingredient goes in (shrinking)
            // and is recorded; elsewhere it is shaken.
            if (Vector3.Distance(ingredienteInMano.myTransform.position, posizioneCalderone.position) <= distanzaCalderone)
            {
                ingredienteInMano.SetIsOnCalderone(true);
                // Example: with two ingredients already in, the array is resized to 3 and the new
                // type goes at index 2, leaving ingredienteCorrente at 3.
                System.Array.Resize(ref ingredientiInseriti, ingredienteCorrente + 1);
                ingredientiInseriti[ingredienteCorrente++] = ingredienteInMano.tipo;
            }
            else
            {
                // The shake strength is the world distance the touch travelled since it began.
                ingredienteInMano.EssereShakerato(Vector3.Distance(tocco.posizioneMondoIniziale, tocco.posizioneMondo));
            }

            var moduloEmissione = particellaIngredienteLasciato.emission;
            moduloEmissione.enabled = false;
            AudioManager.Instance.Play(suonoIngredienteLasciato);
        }

        float distanzaDittaLanciata = Vector3.Distance(tocco.posizioneMondoIniziale, tocco.posizioneMondo);

        // The rest applies only in the Cattivo age: a throw longer than 200 units, or the remote
        // config flag tiro_allinterno being true, closes the ingredient box and hides its setting.
        if (RangeTimer.instance.etaAttuale != RangeTimer.TipoEta.Cattivo)
        {
            return;
        }

        bool isAllInterno = bool.Parse(CalveNor.Shared.Core.FirebaseManager.instance.remoteConfig.GetValue("tiro_allinterno").StringValue);
        if (distanzaDittaLanciata > 200 || isAllInterno)
        {
            boxIngredienti.OpenCloseComeOggetto();
            settingIngredienti.Scompari();
        }

    }
    #endregion



    #region FASE MANTICE
    public void EntraFaseMantice()
    {
        StartCoroutine(EntraFaseManticeCoroutine());
    }
    IEnumerator EntraFaseManticeCoroutine()
    {
        while (isCambiandoFase)
            yield return null;

        // Claims the transition before showing the hood, so Update stops and other transitions
        // queue behind it until the end.
        isCambiandoFase = true;
        strutturaCappa.Appari();
        ombraCappa.Appari();

        // The ingredient setting is hidden a third of the way into the hood's entry animation,
        // then half a second passes before the particles start.
        yield return new WaitForSeconds(strutturaCappa.animazioneEntrata.TempoAnimazioneTotale() * 0.33f);

        settingIngredienti.Scompari();

        yield return new WaitForSeconds(0.5f);

        var settingMoto = particellaInserito.main;
        settingMoto.simulationSpeed = 0.2f;

        ControllerAlchemy.TipoPozione nuovoTipo = default;

        nuovoTipo = ControllaPozioneCreata();
        tipoPozioneCreata = nuovoTipo;

        // A potion is spawned only once; on later entries the existing one stays and just its type
        // is refreshed.
        if (pozioneCreata == null)
        {
            SpawnaPozione((int)nuovoTipo);
        }

        var moduloEmissione2 = particellaInserito.emission;
        moduloEmissione2.enabled = true;
        // Rainbow potions emit 15 particles per second and any other type 30, played at a fifth of
        // normal simulation speed.
        moduloEmissione2.rateOverTime = nuovoTipo == TipoPozione.Arcobaleno ? 15 : 30;

        // Plays one insertion sound every three seconds per recorded ingredient, so three
        // ingredients keep the particles going for about nine seconds; with none the loop is
        // skipped.
        for (int i = 0; i < ingredientiInseriti.Length;)
        {
            AudioManager.Instance.Play(suonoIngredienteInserito);
            yield return new WaitForSeconds(3f);
            i++;
        }

        moduloEmissione2.enabled = false;
        // Speed 0 freezes the remaining particles in place rather than clearing them.
        settingMoto.simulationSpeed = 0;

        yield return new WaitForSeconds(2);

        scriptCamera.CambiaCameraConOffset(3, -0.9f);
        yield return new WaitUntil(() => !scriptCamera.isFermoCameraMovimento);

        faseAttuale = Fase.Mantice;

        isCambiandoFase = false;
    }
    public void EsciFaseMantice()
    {
        StartCoroutine(EsciFaseManticeCoroutine());
    }
    IEnumerator EsciFaseManticeCoroutine()
    {
        while (isCambiandoFase)
            yield return null;

        isCambiandoFase = true;

        scriptCamera.CambiaCameraConOffset(4, -0.5f);
        yield return new WaitUntil(() => !scriptCamera.isFermoCameraMovimento);

        // All three boiling effects are switched on at once; Update then turns the smoke back off
        // whenever heat is above zero.
        moduloEmissioneFumo.enabled = true;
        moduloEmissioneBolle.enabled = true;
        moduloEmissioneVapore.enabled = true;

        faseAttuale = Fase.Fluido;

        isCambiandoFase = false;
    }
    #endregion

    #region MANTICE
    public void SoffiettoPremuto(float valore)
    {
        if (faseAttuale != Fase.Mantice)
            return;

        // Each press lowers heat by a tenth of valore: calore 50 with valore 20 becomes 48, and
        // calore 1 with valore 30 clamps to 0 and triggers the fluid phase.
        calore = Mathf.Clamp(calore - valore / 10, 0, 100);

        if (calore == 0 && !calderoneScaldatoAlMassimo)
            EntraFaseFluido();
    }
    #endregion

    #region FASE FLUIDO
    void EntraFaseFluido()
    {
        calderoneScaldatoAlMassimo = true;
        StartCoroutine(EntraFaseFluidoCoroutine());
    }
    IEnumerator EntraFaseFluidoCoroutine()
    {
        // Only waits for a running transition to end; it does not claim isCambiandoFase itself, so
        // Update keeps running during the two-second delay and the camera move.
        while (isCambiandoFase)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2f);

        ombraCappa.Scompari();
        strutturaCappa.Appari();

        scriptCamera.CambiaCameraConOffset(7, -0.5f);

        yield return new WaitUntil(() => !scriptCamera.isFermoCameraMovimento);

        faseAttuale = Fase.Fluido;
    }
    #endregion



    private void SpawnaPozione(int indice)
    {
        // Spawned half a unit along the cauldron's up axis and parented to it, so it moves with
        // the cauldron.
        pozioneCreata = Instantiate(listaPozioni[indice].gameObject, posizioneCalderone.position + (posizioneCalderone.up / 2), Quaternion.identity, posizioneCalderone);

        pozioneCreataScript = pozioneCreata.GetComponent<PozioneAlchemy>();
    }

    public TipoPozione ControllaPozioneCreata()
    {
        return TipoPozione.Arcobaleno;
    }

    /// <summary>
    /// Takes the ingredients put in back off the cauldron and clears the record of them.
    /// </summary>
    public void PremiPulsanteResetta()
    {
        // FindObjectsOfType returns only active objects by default, so inactive ingredients keep
        // their cauldron state.
        foreach (IngredienteAlchemy ingrediente in FindObjectsOfType<IngredienteAlchemy>())
            if (ingrediente.isOnCalderone)
                ingrediente.SetIsOnCalderone(false);
        ingredientiInseriti = new IngredienteAlchemy.TipoIngrediente[0];
        ingredienteCorrente = 0;
    }

    private void OnDrawGizmos()
    {
        if (telecamera == null)
            return;

        // Red spheres mark points 0, 5, 10, 15 and 20 units ahead of the camera; the blue sphere
        // shows offsetTocco applied along the camera's right, up and forward axes.
        for (int i = 0; i < 5; i++)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(telecamera.position + telecamera.forward * i * 5, 0.1f);

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(telecamera.position + offsetTocco.z * telecamera.forward + offsetTocco.x * telecamera.right + offsetTocco.y * telecamera.up, 0.1f);
        }
    }
    public enum Fase
    {
        Ingredienti,
        Mantice,
        Fluido,
        Boccetta
    }
    /// <summary>
    /// Its values index listaPozioni when a potion is spawned.
    /// </summary>
    public enum TipoPozione
    {
        Arcobaleno,
        Amore,
        Guarigione,
        Invisibilita,
        Forza,
        Fortuna,
        Veleno,
        Gatto,
        Sonno,
        Velocita
    }


}
