/*
 * Runs a window-cleaning minigame with three tools: spray bottle, sponge and wiper. Input
 * callbacks and the per-frame tilt of triggerTouchable become Tocco records for scriptCheDisegna,
 * which draws into a render texture shown on the glass. Spruzza sends a spray and then checks how
 * much of the drawing is white; past the threshold, the next-window button appears. CambiaFinestra
 * waits for the current MuroFinestra to report clean after rigiembraFinestra, shifts casa, then
 * cycles to the next window and interior. Input is ignored until Inizializza sets canTap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerCarCleaner : MonoBehaviour
{
    private IEnumerator Start()
    {
        // Waits five seconds before picking the first window; Inizializza needs
        // muroFinestraCorrente, so the drawing is started only once it is picked.
        yield return new WaitForSeconds(5f);
        this.finestraCorrente = 0;
        // With an empty window list, nothing further happens: the drawer is never initialised and
        // the glass material is left unchanged.
        if (this.listaFinestre.Count == 0)
        {
            yield break;
        }
        this.muroFinestraCorrente = this.listaFinestre[this.finestraCorrente];
        this.vetroFinestra.material = this.materialeVetroSporco;
        if (this.scriptCheDisegna == null)
        {
            yield break;
        }
        this.scriptCheDisegna.Inizializza();
        // Puts the drawer's output texture on the dirty glass material, so whatever is drawn shows
        // on the pane.
        this.vetroFinestra.material.SetTexture("_MainTex", this.scriptCheDisegna.renderTextureOutput);
        // Waits frame by frame until listaInterni has entries; nothing runs after the wait.
        while (this.listaInterni.Count == 0)
        {
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Resets the scene for the current window and is the only place canTap becomes true.
    /// muroFinestraCorrente must already be set, as Start does, because the glass is placed at its
    /// vetroPosizione.
    /// </summary>
    public void Inizializza(RenderTexture renderTexture)
    {
        for (int i = 0; i < this.listaInterni.Count; i++)
        {
            this.listaInterni[i].SetActive(false);
        }
        this.vetroFinestra.material = this.materialeVetroSporco;
        this.vetroFinestra.material.SetTexture("_MainTex", renderTexture);
        this.vetroFinestraTransform.position = this.muroFinestraCorrente.vetroPosizione.position;
        this.vetroFinestraTransform.rotation = this.muroFinestraCorrente.vetroPosizione.rotation;
        this.bottoneProssimaFinestra.Scompari();
        this.direzioneVolutaTergivetro = base.transform.forward;
        this.canTap = true;
    }

    private void DisattivaTuttiInterni()
    {
        for (int i = 0; i < this.listaInterni.Count; i++)
        {
            this.listaInterni[i].SetActive(false);
        }
    }

    private void Update()
    {
        if (this.modalita == ControllerCarCleaner.Modalita.Tergivetro)
        {
            // Frame-rate scaled Lerp acts as exponential smoothing: with speed 10 at 60 fps the
            // wiper covers about a sixth of the remaining gap each frame.
            this.tergivetro.transform.position = Vector3.Lerp(this.tergivetro.transform.position, this.triggerTouchable.transform.position, Time.deltaTime * this.velocitaLerpTergivetro);
            // Rotation follows only past the angle threshold, so small twists of the trigger do
            // not make the wiper jitter.
            if (Quaternion.Angle(this.tergivetro.transform.rotation, this.triggerTouchable.transform.rotation) > this.sogliaRotazioneTergivetro)
            {
                this.tergivetro.transform.rotation = Quaternion.Lerp(this.tergivetro.transform.rotation, this.triggerTouchable.transform.rotation, Time.deltaTime * this.velocitaRotazioneTergivetro);
            }
        }
        // 1 when the trigger's up axis points at world up, 0 when level, -1 when upside down;
        // compared with the previous frame below.
        float dotProduct = Vector3.Dot(this.triggerTouchable.transform.up, Vector3.up);
        // The enum has three values, so this branch runs only in Spruzzino mode. Water speed grows
        // by modificatoreVelocitaCadutaAcqua per second up to the cap: with 2 and a cap of 5 it
        // saturates after 2.5 s. Other modes reset it to 0.
        if (this.modalita != ControllerCarCleaner.Modalita.Tergivetro && this.modalita != ControllerCarCleaner.Modalita.Spugna)
        {
            this.velocitaCadutaAcqua += this.modificatoreVelocitaCadutaAcqua * Time.deltaTime;
            if (this.velocitaCadutaAcqua > this.velocitaCadutaAcquaMassima)
            {
                this.velocitaCadutaAcqua = this.velocitaCadutaAcquaMassima;
            }
            // localRotation.x is the quaternion component, not an angle in degrees: for a pure x
            // tilt it equals the sine of half the angle.
            if (this.spruzzino.localRotation.x < this.spruzzinoGrilletto.TargetX + 0.1f)
            {
                if (this.spruzzino.localRotation.x < 0f)
                {
                    // A negative component means the bottle leans back, and the extra damping
                    // factor makes it return to rest at a different rate.
                    this.spruzzino.localRotation = Quaternion.Lerp(this.spruzzino.localRotation, Quaternion.identity, this.inclinazioneSpruzzino * this.velocitaDampingSpruzzino * Time.deltaTime);
                }
                else
                {
                    this.spruzzino.localRotation = Quaternion.Lerp(this.spruzzino.localRotation, Quaternion.identity, this.inclinazioneSpruzzino * Time.deltaTime);
                }
            }
            else
            {
                Quaternion localRotation = this.spruzzino.localRotation;
                float metaInclinazione = this.inclinazioneSpruzzino / 2f;
                // Otherwise the x Euler angle eases toward minus half the inclination, at a rate
                // of one per second.
                this.spruzzino.localRotation = Quaternion.Euler(Mathf.Lerp(localRotation.eulerAngles.x, -metaInclinazione, Time.deltaTime), localRotation.eulerAngles.y, localRotation.eulerAngles.z);
            }
        }
        else
        {
            this.velocitaCadutaAcqua = 0f;
        }
        // Only while the trigger tips further down than last frame: it aims along its forward
        // direction flattened onto the horizontal plane and casts 10 units against TouchableLayer.
        // A hit in spray mode with no spray pending schedules one at the hit point. A miss
        // releases the drawing.
        if (dotProduct < this.oldDotProduct)
        {
            Vector3 point = this.triggerTouchable.transform.rotation * Vector3.forward;
            point = Vector3.ProjectOnPlane(point, Vector3.up);
            RaycastHit raycastHit;
            if (Physics.Raycast(this.triggerTouchable.transform.position, point, out raycastHit, 10f, LayerMask.GetMask("TouchableLayer")))
            {
                if (this.modalita == ControllerCarCleaner.Modalita.Spruzzino && this.coroutineSpruzzino == null)
                {
                    this.coroutineSpruzzino = base.StartCoroutine(this.SpruzzaCoroutine(raycastHit.point));
                }
            }
            else
            {
                this.scriptCheDisegna.AggiungiTocco(new Tocco(Tocco.TipoTocco.Release));
            }
        }
        else if (dotProduct == this.oldDotProduct)
        {
            this.scriptCheDisegna.AggiungiTocco(new Tocco(Tocco.TipoTocco.Release));
        }
        // Starts at 0, so the first frame compares against a level trigger.
        this.oldDotProduct = dotProduct;
    }

    public void OnPress(Tocco tocco)
    {
        if (!this.canTap)
        {
            return;
        }
        // Only the sponge draws on press; the wiper draws on hold and the spray through Spruzza.
        if (this.modalita == ControllerCarCleaner.Modalita.Spugna)
        {
            this.scriptCheDisegna.AggiungiTocco(tocco);
        }
    }

    public void OnKeep(Tocco tocco)
    {
        if (!this.canTap)
        {
            return;
        }
        // The bottle leans toward -inclinazione + TargetX × Segno × inclinazione in every mode.
        // For example, inclinazione 30, TargetX 0.5 and Segno 1 give -15 degrees.
        this.spruzzino.localRotation = Quaternion.Lerp(this.spruzzino.localRotation, Quaternion.Euler(new Vector3(-this.inclinazioneSpruzzino + this.spruzzinoGrilletto.TargetX * (float)Pendolo.Segno * this.inclinazioneSpruzzino, 0f, 0f)), Time.deltaTime * 2f);
        if (this.modalita == ControllerCarCleaner.Modalita.Tergivetro)
        {
            this.scriptCheDisegna.AggiungiTocco(tocco);
        }
    }

    public void OnRelease(Tocco tocco)
    {
        if (!this.canTap)
        {
            return;
        }
        // Every release is turned into Release whatever state the caller passed.
        tocco.tipoTocco = Tocco.TipoTocco.Release;
        // Releases reach the drawer whatever the tool.
        this.scriptCheDisegna.AggiungiTocco(tocco);
    }

    /// <summary>
    /// Fires the spray that Update scheduled, 0.2 s late. Its direction runs from the nozzle to the
    /// hit point, scaled by the water speed read at firing time, not when it was scheduled.
    /// </summary>
    private IEnumerator SpruzzaCoroutine(Vector3 posizioneTocco)
    {
        yield return new WaitForSeconds(0.2f);
        // Cleared before sending, so Update can schedule the next spray.
        this.coroutineSpruzzino = null;
        Tocco tocco = new Tocco(Tocco.TipoTocco.Press);
        tocco.direzione = (posizioneTocco - this.spruzzino.position).normalized * this.velocitaCadutaAcqua;
        this.scriptCheDisegna.AggiungiTocco(tocco);
        yield break;
    }

    public void Spruzza()
    {
        if (!this.canTap)
        {
            return;
        }
        // A direct spray cancels any pending delayed one, so the two never both fire.
        if (this.coroutineSpruzzino != null)
        {
            base.StopCoroutine(this.coroutineSpruzzino);
            this.coroutineSpruzzino = null;
        }
        Tocco tocco = new Tocco(Tocco.TipoTocco.Press);
        // Direct sprays travel along the bottle's local down axis and carry no speed scaling.
        tocco.direzione = this.spruzzino.up * -1f;
        this.scriptCheDisegna.AggiungiTocco(tocco);
        this.ControllaSeFinito();
        if (this.suoniSpruzzino.Length != 0)
        {
            // The integer Random.Range excludes its upper bound, so the index stays between 0 and
            // Length-1.
            AudioClip clip = this.suoniSpruzzino[UnityEngine.Random.Range(0, this.suoniSpruzzino.Length)];
            base.GetComponent<AudioSource>().clip = clip;
            base.GetComponent<AudioSource>().Play();
        }
    }

    private void ControllaSeFinito()
    {
        if (this.muroFinestraCorrente == null)
        {
            return;
        }
        // The pane is clean once the wiped (white) share of the drawing reaches its sogliaPercentuale.
        this.scriptCheDisegna.CopiaRenderTextureInTextureControllo();
        // For example, a white share of 0.85 gives 85, which meets a threshold of 80. The flag is
        // overwritten on every check, so it can return to false.
        this.muroFinestraCorrente.finestraPulita = this.scriptCheDisegna.PercentualeColore(Color.white) * 100f >= (float)this.scriptCheDisegna.sogliaPercentuale;
        if (!this.muroFinestraCorrente.finestraPulita)
        {
            return;
        }
        this.bottoneProssimaFinestra.Appari();
    }

    public void PulsanteProssimoSchemaPremuto()
    {
        this.CambiaFinestra();
    }

    /// <summary>
    /// Interiors and the post-processing pivot are hidden at once; the rest happens in the
    /// coroutine over later frames.
    /// </summary>
    public void CambiaFinestra()
    {
        this.DisattivaTuttiInterni();
        this.pernoCameraPostProcessing.gameObject.SetActive(false);
        base.StartCoroutine(this.CoroutineCambiaFinestra());
    }

    private IEnumerator CoroutineCambiaFinestra()
    {
        this.vetroFinestraTransform.gameObject.SetActive(false);
        this.muroFinestraCorrente.rigiembraFinestra();
        // The loop ends only once finestraPulita is true, so the house does not move before then.
        while (!this.muroFinestraCorrente.finestraPulita)
        {
            yield return null;
        }
        // The offset is in the house's local space. With an offset of (2,0,0) and the house turned
        // 90° about Y, it moves by (0,0,-2).
        this.casa.transform.position += this.casa.transform.rotation * this.muroFinestraCorrente.offsetSpostamento;
        yield return new WaitForSeconds(0.1f);
        this.finestraCorrente++;
        // With three windows, index 2 wraps to 0.
        if (this.finestraCorrente >= this.listaFinestre.Count)
        {
            this.finestraCorrente = 0;
        }
        this.muroFinestraCorrente = this.listaFinestre[this.finestraCorrente];
        this.vetroFinestraTransform.position = this.muroFinestraCorrente.vetroPosizione.position;
        this.vetroFinestraTransform.rotation = this.muroFinestraCorrente.vetroPosizione.rotation;
        this.vetroFinestraTransform.gameObject.SetActive(true);
        // The interior is shown and then the index is advanced. Reaching the end restarts the
        // index at 0.
        this.listaInterni[this.internoCorrente].SetActive(true);
        this.internoCorrente++;
        if (this.internoCorrente >= this.listaInterni.Count)
        {
            this.internoCorrente = 0;
        }
        this.pernoCameraPostProcessing.gameObject.SetActive(true);
        this.bottoneProssimaFinestra.Scompari();
        yield break;
    }

    /// <summary>
    /// Places the glass at the window at finestraCorrente without advancing the index.
    /// </summary>
    private void AssegnaProssimaFinestra()
    {
        this.muroFinestraCorrente = this.listaFinestre[this.finestraCorrente];
        this.vetroFinestraTransform.position = this.muroFinestraCorrente.vetroPosizione.position;
        this.vetroFinestraTransform.rotation = this.muroFinestraCorrente.vetroPosizione.rotation;
    }

    /// <summary>
    /// Each tool button hides the tools, switches mode, shows the selector and sets Utenza's touch
    /// action. Only the spray maps to Spruzza; the sponge and wiper use Premi.
    /// </summary>
    public void PremiPulsanteSpruzzino()
    {
        this.NascondiStrumenti();
        this.CambiaStrumento(ControllerCarCleaner.Modalita.Spruzzino);
        this.selettoreStrumento.gameObject.SetActive(true);
        Utenza.CambiaAzioneTouchable(Utenza.AzioneTouchable.Spruzza);
    }

    public void PremiPulsanteSpugna()
    {
        this.NascondiStrumenti();
        this.CambiaStrumento(ControllerCarCleaner.Modalita.Spugna);
        this.selettoreStrumento.gameObject.SetActive(true);
        Utenza.CambiaAzioneTouchable(Utenza.AzioneTouchable.Premi);
    }

    public void PremiPulsanteTergivetro()
    {
        this.NascondiStrumenti();
        this.CambiaStrumento(ControllerCarCleaner.Modalita.Tergivetro);
        this.selettoreStrumento.gameObject.SetActive(true);
        Utenza.CambiaAzioneTouchable(Utenza.AzioneTouchable.Premi);
    }

    public void CambiaStrumento(ControllerCarCleaner.Modalita modalita)
    {
        this.modalita = modalita;
        this.spugna.gameObject.SetActive(false);
        this.tergivetro.gameObject.SetActive(false);
        // suoniGirata is indexed by the enum value, so it needs clips for 0 Spruzzino, 1 Spugna
        // and 2 Tergivetro. The clip is only assigned here, not played.
        base.GetComponent<AudioSource>().clip = this.suoniGirata[(int)modalita];
        switch (modalita)
        {
            case ControllerCarCleaner.Modalita.Spruzzino:
                this.selettoreStrumento.position = this.pulsanteSpruzzino.transform.position;
                break;
            case ControllerCarCleaner.Modalita.Spugna:
                this.selettoreStrumento.position = this.pulsanteSpugna.transform.position;
                this.spugna.gameObject.SetActive(true);
                break;
            case ControllerCarCleaner.Modalita.Tergivetro:
                this.selettoreStrumento.position = this.pulsanteTergivetro.transform.position;
                this.tergivetro.gameObject.SetActive(true);
                break;
        }
        this.spruzzino.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Hides the sponge and wiper and straightens the bottle; CambiaStrumento repeats the same
    /// steps.
    /// </summary>
    private void NascondiStrumenti()
    {
        this.spugna.gameObject.SetActive(false);
        this.tergivetro.gameObject.SetActive(false);
        this.spruzzino.localRotation = Quaternion.identity;
    }

    [Header("ModalitÃ")]
    public ControllerCarCleaner.Modalita modalita;

    public AudioClip[] suoniGirata;

    /// <summary>
    /// These bool fields hold no state and exist only to carry inspector header attributes.
    /// </summary>
    [Space]
    [HeaderStackable("Spugna")]
    [SerializeField]
    private bool inspector_header_128;

    public Transform spugna;

    [Space]
    [HeaderStackable("Tergivetro")]
    [SerializeField]
    private bool inspector_header_18;

    public float velocitaLerpTergivetro;

    public float velocitaRotazioneTergivetro;

    public float sogliaRotazioneTergivetro;

    public Transform tergivetro;

    public TrailRenderer trailTergivetro;

    public Transform triggerTouchable;

    [Space]
    [HeaderStackable("Spruzzino")]
    [SerializeField]
    private bool inspector_header_9;

    public float modificatoreVelocitaCadutaAcqua;

    public float velocitaCadutaAcquaMassima;

    public float inclinazioneSpruzzino;

    public float velocitaDampingSpruzzino;

    public Transform spruzzino;

    public Pendolo spruzzinoGrilletto;

    public ParticleSystem spruzzinoParticella;

    public AudioClip[] suoniSpruzzino;

    /// <summary>
    /// Non-null while a delayed spray from Update is waiting to fire.
    /// </summary>
    private Coroutine coroutineSpruzzino;

    [Space]
    [HeaderStackable("Interfaccia")]
    [SerializeField]
    private bool inspector_header_48;

    public RectTransform selettoreStrumento;

    public Button pulsanteSpruzzino;

    public Button pulsanteSpugna;

    public Button pulsanteTergivetro;

    [Space]
    [HeaderStackable("Aggiuntivi")]
    [SerializeField]
    private bool inspector_header_55;

    public CameraDrawTexture scriptCheDisegna;

    public Material materialeVetroDaPulire;

    public Material materialeVetroSporco;

    public Transform casa;

    public MeshRenderer vetroFinestra;

    public Transform vetroFinestraTransform;

    public Transizione bottoneProssimaFinestra;

    /// <summary>
    /// Start resets this to 0; CambiaFinestra advances it and wraps it.
    /// </summary>
    public int finestraCorrente;

    public List<MuroFinestra> listaFinestre;

	private MuroFinestra muroFinestraCorrente;

    public Transform pernoCameraPostProcessing;

    public List<GameObject> listaInterni;

    /// <summary>
    /// Index of the next interior to show; it starts at 0 and wraps like finestraCorrente.
    /// </summary>
    private int internoCorrente;

    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_69;

	/// <summary>
	/// Tilt value from the previous frame, used by Update to detect downward tipping.
	/// </summary>
	private float oldDotProduct;

	private Vector3 direzioneVolutaTergivetro;

	private Vector3 direzioneVolutaSpugna;

	private float velocitaCadutaAcqua;

    /// <summary>
    /// False until Inizializza runs; every input handler and Spruzza returns early while it is
    /// false.
    /// </summary>
    private bool canTap;

    /// <summary>
    /// The integer values also index suoniGirata, so the order of the members matters.
    /// </summary>
    public enum Modalita
    {
        Spruzzino,
        Spugna,
        Tergivetro
    }
}
