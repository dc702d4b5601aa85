using UnityEngine;
using UnityEngine.UI;

public class ControllerFireplace : MonoBehaviour
{
    private void Start()
    {
    }

    private void ResettaMarshmellow()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Press and release are the only touch phases handled here. No drag or keep handler exists in
    /// this class.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
    }

    public void OnRelease(Tocco tocco)
    {
    }

    public void Mangia()
    {
    }

    [Header("Cottura")]
    public bool isCooking;

    [ReadOnly]
    public float temperaturaMarshmallow;

    [Header("Velocita")]
    public float velocitaCottura;

    public float velocitaMettereSulFuoco;

    public float velocitaTogliereDalFuoco;

    public AnimationCurve curvaAnimazioneMettere;

    public AnimationCurve curvaAnimazioneTogliere;

    public Color coloreMarshmallowCrudo;

    public Color coloreMarshmallowCotto;

    public Color coloreMarshmallowBruciato;

    public float rangeCotturaPerfetta;

    [Header("Suoni")]
    public AudioClip[] suonoMastica;

    public AudioClip[] suonoBruciato;

    public AudioClip[] suonoCrudo;

    public AudioClip suonoPerfetto;

    [Header("Componenti")]
    public GameObject marshmallow;

    public GameObject legnetto;

    public Material materialeMarshmellow;

    public ParticleSystem particelleFumoMarshMellow;

    public ParticleSystem particellePerfetto;

    public Text scrittaPunti;

    public SpriteRenderer halo;

    public Transform posizioneLegnettoIniziale;

    public Transform posizioneLegnettoFinale;

    /// <summary>
    /// Like in ControllerFire, these stored EmissionModule structs still drive their particle
    /// systems when written to.
    /// </summary>
    private ParticleSystem.EmissionModule moduloEmissioneFumo;

    private ParticleSystem.EmissionModule moduloEmissionePerfetto;

    private int punti;
}
