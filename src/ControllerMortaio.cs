using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerMortaio : MonoBehaviour
{
	/// <summary>
	/// Because Start returns IEnumerator, Unity runs it as a coroutine, and a null return means
	/// nothing runs.
	/// </summary>
	private IEnumerator Start()
	{
		return null;
	}

	private void Spawna()
	{
	}

	/// <summary>
	/// The pestle follows its target, solid while held and fading to alfaPestelloAlzato once let go;
	/// the vial's shake counts down.
	/// </summary>
	private void Update()
	{
		pestello.position = targetPestello.position;
		Color colore = meshPestello.material.color;
		colore.a = Mathf.MoveTowards(colore.a, touchablePestello.GetComponent<Touchable>().tocco != null ? 1f : alfaPestelloAlzato, velocitaAlfa * Time.deltaTime);
		meshPestello.material.color = colore;
		timerSuonoBoccetta -= Time.deltaTime;
	}

	/// <summary>
	/// This always returns false as written, so callers never see powder in the mortar through it.
	/// </summary>
	private bool IsPolverinaInMortaio()
	{
		return false;
	}

	public void SetPolverineToKinematic(int livello)
	{
	}

	private void SetPolverineToSleep()
	{
	}

	public void OnPress(Tocco tocco)
	{
		suonoPestello.OnPress(tocco);
		OnKeep(tocco);
	}

	public void SuonoTapMortaio()
	{
	}

	/// <summary>
	/// The pestle's target goes down to the finger, kept inside the mortar's rim (raggioMortaio).
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		targetPestello.position = centroPestello.position + Vector3.ClampMagnitude(Vector3.ProjectOnPlane(tocco.posizioneMondo - centroPestello.position, Vector3.up), raggioMortaio);
		suonoPestello.OnKeep(tocco);
	}

	/// <summary>
	/// Let go, the pestle rises by altezzaPestello where it stands.
	/// </summary>
	public void OnRelease(Tocco tocco)
	{
		targetPestello.position += Vector3.up * altezzaPestello;
		suonoPestello.OnRelease();
	}

	public void SetColliderPestelloAttivo(bool valore)
	{
	}

	public void PremiBottoneVersaPolverina()
	{
	}

	/// <summary>
	/// This returns null, so passing it to StartCoroutine starts nothing.
	/// </summary>
	private IEnumerator CoroutineVersaPolverina()
	{
		return null;
	}

	/// <summary>
	/// In the vial's phase a finger moving on the vial shakes it, with its sound movement, once the
	/// last shake (a quarter second, as long as Scuoti's) is over.
	/// </summary>
	public void OnKeepTriggerBoccetta(Tocco tocco)
	{
		if (!isFaseBoccetta || tocco.deltaPosizioneMondo == Vector3.zero || timerSuonoBoccetta > 0f)
			return;
		timerSuonoBoccetta = 0.25f;
		scriptShakeAccelerometro.Scuoti();
		movimentoSuonoBoccetta.PlayOneShot();
	}

	/// <summary>
	/// This also returns null, so nothing runs when it is started as a coroutine.
	/// </summary>
	private IEnumerator CoroutinePolverinaFinita()
	{
		return null;
	}

	public void PremiBottoneRicomincia()
	{
	}

	[Header("Generale")]
	public float raggioMortaio;

	public float altezzaPestello;

	public float velocitaAlfa;

	public float alfaPestelloAlzato;

	public float sogliaSleepPolverine;

	public int frequenzaFrameControlloSleep;

	/// <summary>
	/// ReadOnly shows this in the Inspector without letting it be edited there.
	/// </summary>
	[ReadOnly]
	public bool isFaseBoccetta;

	private bool canTap;

	[Header("Mortaino")]
	public Transizione pulsanteTravasa;

	public Transizione pulsanteRicomincia;

	public GameObject studioMortaio;

	public Transform pestello;

	public Transform touchablePestello;

	public Transform pernoPestello;

	public Transform targetPestello;

	public Transform centroPestello;

	public CambiaTrasformazione scriptCambiaPosizioniTelecamera;

	public SuonoVariaConVelocita suonoPestello;

	public Transizione transizionePennello;

	public Transform posizioneUscitaPennello;

	public Renderer meshPestello;

	public GravitySetter scriptGravita;

	public CapsuleCollider colliderPestello;

	public AudioClip[] suoniMortaio;

	public SpawnerOggetti testSpawner;

	public int testSpawnerNumeroPolvere;

	public Transform containerGemme;

	[Header("Boccetta")]
	public GameObject studioBoccetta;

	public GameObject tappo;

	public Muovi movimentoSuonoBoccetta;

	public AccelerometroShake scriptShakeAccelerometro;

	public Transform containerPolverina;

	public Transizione tappoTransizione;

	public Transform posizioneTappoChiuso;

	public Transform posizioneVersaPolverine;

	public AccelerometroGravita scriptGravitaAccelerometro;

	private Vector3 scalaTouchablePestello;

	private bool isVersandoPolverina;

	private float timerSuonoBoccetta;

	private GemmaMortaio[] listaGemme;

	private List<GemmaMortaio> listaPezziGemma;

	private List<GameObject> listaPolverineCollection;

	/// <summary>
	/// The powder is tracked in both an array and a list, each with a parallel Rigidbody
	/// collection. Any change to one must be mirrored in the others to keep their indexes aligned.
	/// </summary>
	public GameObject[] listaPolverine;

	private Rigidbody[] listaPolverineRigid;

	public List<GameObject> listaPolverineList;

	private List<Rigidbody> listaPolverineRigidList;

	private int frameCorrente;

	private bool isPolverinaInMortaio;

	private bool isFaseBoccettaPrima;

	private Coroutine coroutineAlfaPestello;

	/// <summary>
	/// This flag is serialized only so the Inspector can draw a button for it.
	/// </summary>
	[SerializeField]
	[EnableInPlayMode]
	[ButtonInspector]
	private bool inspector_bottone_22;

	[ReadOnly]
	public int indicePolverinaCreata;

	private bool polverinaFinita;
}
