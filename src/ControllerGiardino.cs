/*
 * Runs a touch garden in Unity. Start scatters prefab objects between two corner markers and keeps
 * them in listaOggetti. OnPress, OnKeep and OnRelease take a Tocco's world position and apply the
 * selected strumento to nearby objects, changing their scale, flower colour or touched flag.
 * Update reads that state every frame to sway the blades in the wind and keep the shadows in step.
 * The isCrescendo flags are set while a growing tool works and cleared on release, and Update uses
 * them to fade the two growth sounds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ControllerGiardino:MonoBehaviour
{
    [Header("STRUMENTO")]
    public ControllerGiardino.Strumento strumento;
    /// <summary>
    /// Read with an input wrapped into [0,1); its output times potenzaVento is the blend factor
    /// from the left to the right rotation.
    /// </summary>
    public AnimationCurve curvaVento;
    public float distanzaOggetti;
    public float velocitaVento;
    /// <summary>
    /// Index into coloriDisponibili; Start reads it, so it must be in range.
    /// </summary>
    public int coloreAttuale;
    public int numeroOggetti;
    public float potenzaVento;
    public float raggioDito;
    public float raggioTocco;
    public float velocitaCrescitaErba;
    public float velocitaTaglioErba;
    public float velocitaTocco;
    public float velocitaRitornoTocco;
    public float velocitaSuonoErba;
    public float altezzaTocco;
    public AudioClip[] suoniForbici;
    public Color[] coloriDisponibili;
    public ParticleSystem particellaErba;
    public ParticleSystem particellaFiori;
    public ParticleSystem particellaForbici;
    public Transform containerParticelle;
    public AudioClip suonoClick;
    public AudioSource suonoErba;
    public AudioSource suonoFiori;
    public Transform rotazioneSinistraErbaTransform;
    public Transform rotazioneDestraErbaTransform;
    public Transform verticeAltoSinistra;
    public Transform verticeBassoDestra;
    public GameObject prefabOggetto;
    public Transform containerOggetti;
    /// <summary>
    /// Start replaces any contents set in the inspector.
    /// </summary>
    public ControllerGiardino.Oggetto[] listaOggetti;
    [HeaderStackable]
    [SerializeField]
    private bool inspector_header_89;
    public Transform selettore;
    public GameObject selettoreColori;
    public Image bottoneFiore;
    public Image bottoneErba;
    public Image bottoneForbici;
    public Image bottoneTocca;
    private Quaternion rotazioneSinistraErba;
    private Quaternion rotazioneDestraErba;
    private bool isCrescendoErba;
    private bool isCrescendoFiori;
    private float rotazione;
    public bool usaFrameDispari;
    /// <summary>
    /// Flipped on each Update while the frame skip is on.
    /// </summary>
    private bool framePari;
    private bool isSelettoreAperto;
    
    /// <summary>
    /// Plants numeroOggetti objects (a grass blade, a flower and a shadow each, the prefab's first
    /// three children) at random between the two corners; all start bare.
    /// </summary>
    private void Start()
    {
        rotazioneSinistraErba = rotazioneSinistraErbaTransform.rotation;
        rotazioneDestraErba = rotazioneDestraErbaTransform.rotation;
        Vector3 a = verticeAltoSinistra.position, b = verticeBassoDestra.position;
        // Instantiate is called for each object, so numeroOggetti sets both the object count and
        // the setup cost.
        listaOggetti = new Oggetto[numeroOggetti];
        for (int i = 0; i < numeroOggetti; i++)
        {
            // Each axis is drawn independently, so the objects fill the whole box between the two
            // markers.
            Vector3 posizione = new Vector3(UnityEngine.Random.Range(a.x, b.x), UnityEngine.Random.Range(a.y, b.y), UnityEngine.Random.Range(a.z, b.z));
            Transform oggetto = Instantiate(prefabOggetto, posizione, Quaternion.identity, containerOggetti).transform;
            listaOggetti[i] = new Oggetto
            {
                posizione = posizione,
                filoErba = oggetto.GetChild(0),
                fiore = oggetto.GetChild(1),
                ombra = oggetto.GetChild(2),
                spriteFiore = oggetto.GetChild(1).GetComponent<SpriteRenderer>(),
                rotazioneFiloSinistra = rotazioneSinistraErba,
                rotazioneFiloDestra = rotazioneDestraErba,
                percentualeX = Mathf.InverseLerp(a.x, b.x, posizione.x)
            };
            // With no speed given, the blade and the flower drop to zero scale at once.
            listaOggetti[i].Taglia();
        }
        ColoraPulsanti(coloriDisponibili[coloreAttuale]);
    }
    
    public void AttivaFrameSkip(bool valore)
    {
        // framePari keeps its current value, so the skip phase carries on from wherever it was.
        usaFrameDispari = valore;
    }

    /// <summary>
    /// The wind runs across the garden as a wave (curvaVento, by each object's place along x);
    /// touched objects lean and come back; the growing sounds follow the tool at work. With the
    /// frame skip on, every other frame is skipped.
    /// </summary>
    private void Update()
    {
        if (usaFrameDispari)
        {
            // Only the frames where the flag becomes false go on. Time.deltaTime covers just the
            // previous frame, so the time of skipped frames is not added.
            framePari = !framePari;
            if (framePari)
                return;
        }
        // Grows without limit; Mathf.Repeat below wraps it. For example, rotazione 2.3 plus
        // percentualeX 0.9 gives Repeat(3.2, 1) = 0.2.
        rotazione += velocitaVento * Time.deltaTime;
        foreach (Oggetto oggetto in listaOggetti)
        {
            // Rises toward 1 while touched and falls back toward 0 otherwise, each at its own rate
            // per second. With velocitaTocco 4 and 0.05 s frames, it gains 0.2 per frame and is
            // full after 5 frames.
            oggetto.influenzaTocco = Mathf.MoveTowards(oggetto.influenzaTocco, oggetto.isToccato ? 1f : 0f, (oggetto.isToccato ? velocitaTocco : velocitaRitornoTocco) * Time.deltaTime);
            oggetto.Ruota(curvaVento.Evaluate(Mathf.Repeat(rotazione + oggetto.percentualeX, 1f)) * potenzaVento);
            oggetto.Update();
        }
        // The volumes rise only while OnKeep keeps a growing tool active, and fade to silence
        // after OnRelease.
        suonoErba.volume = Mathf.MoveTowards(suonoErba.volume, isCrescendoErba ? 1f : 0f, velocitaSuonoErba * Time.deltaTime);
        suonoFiori.volume = Mathf.MoveTowards(suonoFiori.volume, isCrescendoFiori ? 1f : 0f, velocitaSuonoErba * Time.deltaTime);
    }

    public void OnPress(Tocco tocco)
    {
        // A new touch shuts the colour picker before the tool acts.
        if (isSelettoreAperto)
            ChiudiSelettoreColori();
        ParticleSystem particella = strumento == Strumento.Erba ? particellaErba : strumento == Strumento.Fiore ? particellaFiori : strumento == Strumento.Forbici ? particellaForbici : null;
        if (particella != null)
            particella.Play();
        // The press itself also applies the tool, so a single tap has an effect.
        OnKeep(tocco);
    }

    /// <summary>
    /// The tool works on the objects within raggioTocco of the finger (raggioDito for the hand):
    /// grass grows, flowers bloom in the chosen colour, scissors cut, the hand bends them.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        containerParticelle.position = tocco.posizioneMondo + Vector3.up * altezzaTocco;
        float raggio = strumento == Strumento.Tocco ? raggioDito : raggioTocco;
        foreach (Oggetto oggetto in listaOggetti)
        {
            // Measured from the spawn position kept in posizione, not from the transform.
            bool vicino = Vector3.Distance(oggetto.posizione, tocco.posizioneMondo) <= raggio;
            // Written for every object on each call, so objects the finger moves away from stop
            // leaning.
            oggetto.isToccato = vicino && strumento == Strumento.Tocco;
            if (!vicino)
                continue;
            switch (strumento)
            {
                case Strumento.Erba:
                    // The growth step depends on how often OnKeep is called. With speed 2 and 0.02
                    // s frames, a blade gains 0.04 per call and needs 25 calls to go from 0 to 1.
                    oggetto.ImpostaValoreScala(1f, velocitaCrescitaErba, true);
                    isCrescendoErba = true;
                    break;
                case Strumento.Fiore:
                    // Already grown flowers in range are recoloured as well.
                    oggetto.Colora(coloriDisponibili[coloreAttuale]);
                    // With fiore set, the flower is scaled together with the blade.
                    oggetto.ImpostaValoreScala(1f, velocitaCrescitaErba, true, true);
                    isCrescendoFiori = true;
                    break;
                case Strumento.Forbici:
                    // Plays a clip on each call while the object still has some height.
                    if (oggetto.valoreScala > 0f)
                        AudioManager.Instance.Play(suoniForbici, channel: -1);
                    // The flower is capped at the blade's shrinking scale, so it is cut along with
                    // the blade.
                    oggetto.ImpostaValoreScala(0f, velocitaTaglioErba);
                    break;
            }
        }
    }

    public void OnRelease(Tocco tocco)
    {
        isCrescendoErba = isCrescendoFiori = false;
        foreach (Oggetto oggetto in listaOggetti)
            oggetto.isToccato = false;
        FermaParticelle();
    }

    public void CambiaColore(int colore)
    {
        coloreAttuale = colore;
        // Only the button and flowers painted from now on change; existing flowers keep their
        // colour.
        ColoraPulsanti(coloriDisponibili[colore]);
        AudioManager.Instance.Play(suonoClick);
        ChiudiSelettoreColori();
    }

    public void ApriSelettoreColori()
    {
        isSelettoreAperto = true;
        selettoreColori.SetActive(true);
    }

    public void ChiudiSelettoreColori()
    {
        isSelettoreAperto = false;
        selettoreColori.SetActive(false);
    }

    public void PremiBottoneFiore()
    {
        strumento = Strumento.Fiore;
        EvidenziaPulsante(bottoneFiore);
    }

    public void PremiBottoneErba()
    {
        strumento = Strumento.Erba;
        EvidenziaPulsante(bottoneErba);
    }

    public void PremiBottoneForbici()
    {
        strumento = Strumento.Forbici;
        EvidenziaPulsante(bottoneForbici);
    }

    public void PremiBottoneTocco()
    {
        strumento = Strumento.Tocco;
        EvidenziaPulsante(bottoneTocca);
    }

    private void FermaParticelle()
    {
        particellaErba.Stop();
        particellaFiori.Stop();
        particellaForbici.Stop();
    }
    
    /// <summary>
    /// The selector moves onto the tool's button, with a click.
    /// </summary>
    private void EvidenziaPulsante(Image bottone)
    {
        selettore.position = bottone.transform.position;
        AudioManager.Instance.Play(suonoClick);
    }

    /// <summary>
    /// The flower button shows the colour flowers will have.
    /// </summary>
    private void ColoraPulsanti(Color colore)
    {
        bottoneFiore.color = colore;
    }

    [Serializable]
    public class Oggetto
    {
        public Vector3 posizione;
        public Transform filoErba;
        public Transform fiore;
        public Transform ombra;
        public SpriteRenderer spriteFiore;
        public Quaternion rotazioneFiloDestra;
        public Quaternion rotazioneFiloSinistra;
        public float percentualeX;
        public float influenzaTocco;
        public float influenzaToccoScala;
        public bool isToccato;
        public float valoreScala;
        public float valoreScalaWanted;
        
        /// <summary>
        /// With fiore false and nonInfluenzareFiore false, the flower is capped at the blade's
        /// scale. With nonInfluenzareFiore set, the flower is left alone.
        /// </summary>
        public void ImpostaValoreScala(float valoreWanted, float velocita = -1f, bool cresci = false, bool fiore = false, bool nonInfluenzareFiore = false)
        {
            // Growing never shrinks what has grown already.
            if (cresci && valoreWanted < valoreScala)
                return;
            valoreScalaWanted = valoreWanted;
            // A negative speed sets the scale at once; otherwise it moves that much a second.
            valoreScala = velocita < 0f ? valoreWanted : Mathf.MoveTowards(valoreScala, valoreWanted, velocita * Time.deltaTime);
            // The scale is uniform on all three axes.
            filoErba.localScale = Vector3.one * valoreScala;
            if (fiore)
                this.fiore.localScale = Vector3.one * valoreScala;
            else if (!nonInfluenzareFiore)
                this.fiore.localScale = Vector3.one * Mathf.Min(this.fiore.localScale.x, valoreScala);
        }

        public void Colora(Color colore)
        {
            spriteFiore.color = colore;
        }

        /// <summary>
        /// Cut to the ground, flower and all.
        /// </summary>
        public void Taglia()
        {
            ImpostaValoreScala(0f);
        }

        /// <summary>
        /// The shadow follows the object's size.
        /// </summary>
        public void Update()
        {
            // The larger of the blade and the flower sets the shadow, so a flower on a short blade
            // still has a matching shadow.
            ombra.localScale = Vector3.one * Mathf.Max(valoreScala, fiore.localScale.x);
        }

        /// <summary>
        /// The blade leans between its left and right rotations: valore from the wind, plus the
        /// hand's push.
        /// </summary>
        public void Ruota(float valore)
        {
            // Quaternion.Lerp clamps the factor to [0,1], so wind plus touch beyond 1 holds the
            // blade at the right rotation.
            filoErba.localRotation = Quaternion.Lerp(rotazioneFiloSinistra, rotazioneFiloDestra, valore + influenzaTocco);
        }
    }
    
    /// <summary>
    /// Tocco is the hand tool: it bends objects instead of changing their size.
    /// </summary>
    public enum Strumento
    {
        Erba = 0,
        Fiore = 1,
        Tocco = 2,
        Forbici = 3
    }
}
