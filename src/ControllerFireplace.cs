using UnityEngine;
using UnityEngine.UI;

public class ControllerFireplace : MonoBehaviour
{
    private void Start()
    {
        moduloEmissioneFumo = particelleFumoMarshMellow.emission;
        moduloEmissionePerfetto = particellePerfetto.emission;
        ResettaMarshmellow();
    }

    /// <summary>
    /// A new raw marshmallow on the stick, away from the fire.
    /// </summary>
    private void ResettaMarshmellow()
    {
        temperaturaMarshmallow = 0f;
        marshmallow.SetActive(true);
        materialeMarshmellow.color = coloreMarshmallowCrudo;
        moduloEmissioneFumo.enabled = false;
    }

    /// <summary>
    /// The stick eases onto the fire while isCooking and back off it otherwise; on the fire the
    /// marshmallow heats up. Its colour goes from raw to cooked at temperature 1 and to burnt at 2,
    /// and past the perfect range it smokes.
    /// </summary>
    private void Update()
    {
        progressoLegnetto = Mathf.Clamp01(progressoLegnetto + (isCooking ? velocitaMettereSulFuoco : -velocitaTogliereDalFuoco) * Time.deltaTime);
        AnimationCurve curva = isCooking ? curvaAnimazioneMettere : curvaAnimazioneTogliere;
        legnetto.transform.position = Vector3.LerpUnclamped(posizioneLegnettoIniziale.position, posizioneLegnettoFinale.position, curva.Evaluate(progressoLegnetto));
        if (isCooking && progressoLegnetto >= 1f)
            temperaturaMarshmallow += velocitaCottura * Time.deltaTime;
        materialeMarshmellow.color = temperaturaMarshmallow < 1f
            ? Color.Lerp(coloreMarshmallowCrudo, coloreMarshmallowCotto, temperaturaMarshmallow)
            : Color.Lerp(coloreMarshmallowCotto, coloreMarshmallowBruciato, temperaturaMarshmallow - 1f);
        moduloEmissioneFumo.enabled = temperaturaMarshmallow > 1f + rangeCotturaPerfetta;
        halo.enabled = isCooking;
    }

    /// <summary>
    /// Press and release are the only touch phases handled here. No drag or keep handler exists in
    /// this class. Pressing puts the marshmallow on the fire.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        isCooking = true;
    }

    public void OnRelease(Tocco tocco)
    {
        isCooking = false;
    }

    /// <summary>
    /// Eats the marshmallow: a perfect one (temperature within rangeCotturaPerfetta of 1) scores a
    /// point with its sound and particles; a burnt or raw one gets its own sound. Then a new one.
    /// </summary>
    public void Mangia()
    {
        AudioManager.Instance.Play(suonoMastica);
        if (Mathf.Abs(temperaturaMarshmallow - 1f) <= rangeCotturaPerfetta)
        {
            punti++;
            scrittaPunti.text = punti.ToString();
            AudioManager.Instance.Play(suonoPerfetto, channel: 1);
            particellePerfetto.Play();
        }
        else
            AudioManager.Instance.Play(temperaturaMarshmallow > 1f ? suonoBruciato : suonoCrudo, channel: 1);
        ResettaMarshmellow();
    }

    private float progressoLegnetto;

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
