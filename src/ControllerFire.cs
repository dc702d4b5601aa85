using UnityEngine;

public class ControllerFire : MonoBehaviour
{
    public void Inizializza(RenderTexture renderTexture)
    {
    }

    private void PercentualeNero()
    {
    }

    private void CambiaLettera()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// These touch handlers are public so the input side can call them with the Tocco for each
    /// phase.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
    }

    public void OnKeep(Tocco tocco)
    {
    }

    public void OnDrag(Tocco tocco)
    {
    }

    public void OnRelease(Tocco tocco)
    {
    }

    private void ControllaSeBruciato()
    {
    }

    public void ResettaRenderTexture()
    {
    }

    private void CancellaTela()
    {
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
