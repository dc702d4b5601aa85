using UnityEngine;

public class ControllerFire : MonoBehaviour
{
    /// <summary>
    /// The drawing script's ready event: the paper and its shadow burn where the render texture is
    /// painted.
    /// </summary>
    public void Inizializza(RenderTexture renderTexture)
    {
        materialeCarta.SetTexture("_TexturaBruciatura", renderTexture);
        materialeOmbraCarta.SetTexture("_TexturaBruciatura", renderTexture);
    }

    /// <summary>
    /// Measures the burn on the drawing; past sogliaBruciato the letter is done and the next one
    /// comes.
    /// </summary>
    private void PercentualeNero()
    {
        scriptCheDisegna.CopiaRenderTextureInTextureControllo();
        if (scriptCheDisegna.PercentualeNero() >= sogliaBruciato)
            ResettaRenderTexture();
    }

    /// <summary>
    /// Shows letter numeroLettera: its texture with its tiling and offset, and its mask.
    /// </summary>
    private void CambiaLettera()
    {
        Vector4 st = tilingOffset[numeroLettera];
        materialeCarta.SetTexture("_MainTex", spriteLettere[numeroLettera]);
        materialeCarta.SetTextureScale("_MainTex", new Vector2(st.x, st.y));
        materialeCarta.SetTextureOffset("_MainTex", new Vector2(st.z, st.w));
        maschera.sprite = spriteMaschere[numeroLettera];
    }

    private void Start()
    {
        moduloEmissione = particelle.emission;
        moduloEmissioneFiammella = particelleFiammella.emission;
        moduloEmissioneFumo = particelleFumo.emission;
        emissioneParticelleIniziale = moduloEmissione.rateOverTime.constant;
        emissioneParticelleInizialeFiammella = moduloEmissioneFiammella.rateOverTime.constant;
        emissioneParticelleInizialeFumo = moduloEmissioneFumo.rateOverTime.constant;
        AccendiFiamma(false);
        CambiaLettera();
    }

    /// <summary>
    /// While the flame burns, the burn is measured every sogliaControlloBruciato seconds.
    /// </summary>
    private void Update()
    {
        if (!halo.enabled || isResetting)
            return;
        timerBruciato += Time.deltaTime;
        if (timerBruciato >= sogliaControlloBruciato)
        {
            timerBruciato = 0f;
            ControllaSeBruciato();
        }
    }

    /// <summary>
    /// These touch handlers are public so the input side can call them with the Tocco for each
    /// phase. A press lights the flame where the finger is and starts burning there.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        if (isResetting)
            return;
        fiamma.position = tocco.posizioneMondo;
        AccendiFiamma(true);
        scriptCheDisegna.AggiungiTocco(tocco);
    }

    /// <summary>
    /// The flame stays under the finger.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        if (isResetting)
            return;
        fiamma.position = tocco.posizioneMondo;
    }

    /// <summary>
    /// Dragging the flame burns the paper along its way.
    /// </summary>
    public void OnDrag(Tocco tocco)
    {
        if (isResetting)
            return;
        scriptCheDisegna.AggiungiTocco(tocco);
    }

    public void OnRelease(Tocco tocco)
    {
        AccendiFiamma(false);
        scriptCheDisegna.AggiungiTocco(tocco);
    }

    private void ControllaSeBruciato()
    {
        PercentualeNero();
    }

    /// <summary>
    /// Burnt letter: the drawing is wiped and the next letter (back to the first after the last)
    /// takes the paper.
    /// </summary>
    public void ResettaRenderTexture()
    {
        isResetting = true;
        AccendiFiamma(false);
        CancellaTela();
        numeroLettera = (numeroLettera + 1) % spriteLettere.Length;
        CambiaLettera();
        isResetting = false;
    }

    private void CancellaTela()
    {
        scriptCheDisegna.EliminaTraccia();
        trailBruciacchiato.Clear();
    }

    /// <summary>
    /// The flame's particles at their starting rates, its halo and trail on; or all off.
    /// </summary>
    private void AccendiFiamma(bool accesa)
    {
        moduloEmissione.rateOverTime = accesa ? emissioneParticelleIniziale : 0f;
        moduloEmissioneFiammella.rateOverTime = accesa ? emissioneParticelleInizialeFiammella : 0f;
        moduloEmissioneFumo.rateOverTime = accesa ? emissioneParticelleInizialeFumo : 0f;
        halo.enabled = accesa;
        trailBruciacchiato.emitting = accesa;
    }

    [Header("Bruciato")]
    public float sogliaBruciato;

    public float sogliaControlloBruciato;

    [Header("Componenti")]
    public GameObject carta;

    public Transform fiamma;

    public ParticleSystem particelle;

    public ParticleSystem particelleFiammella;

    public ParticleSystem particelleFumo;

    public SpriteRenderer spriteDisegnaFuoco;

    public SpriteRenderer halo;

    public TrailRenderer trailBruciacchiato;

    public Touchable touchable;

    public GameObject telecamera;

    public SpriteRenderer maschera;

    public Texture[] spriteLettere;

    public Sprite[] spriteMaschere;

    public Vector4[] tilingOffset;

    public int numeroLettera;

    private float emissioneParticelleInizialeFiammella;

    private float emissioneParticelleInizialeFumo;

    private float emissioneParticelleIniziale;

    /// <summary>
    /// EmissionModule is a struct, but it acts as a handle into its particle system. Writes through
    /// this stored copy still change that system, so it does not need to be fetched again before
    /// each change.
    /// </summary>
    private ParticleSystem.EmissionModule moduloEmissioneFiammella;

    private ParticleSystem.EmissionModule moduloEmissione;

    private ParticleSystem.EmissionModule moduloEmissioneFumo;

    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_23;

    [SerializeField]
    [ButtonInspector]
    private bool inspector_bottone_123;

    /// <summary>
    /// Only private state can mark a reset in progress. Anything outside this class has to call
    /// ResettaRenderTexture rather than set the flag.
    /// </summary>
    private bool isResetting;

    private float timerBruciato;

    [Header("Shader")]
    public Material materialeCarta;

    public Material materialeOmbraCarta;

    public CameraDrawTexture scriptCheDisegna;
}
