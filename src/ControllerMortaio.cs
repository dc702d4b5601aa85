using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerMortaio : MonoBehaviour
{
	/// <summary>
	/// Because Start returns IEnumerator, Unity runs it as a coroutine. The mortar's powder is made
	/// at once, hidden until the gems turn to powder.
	/// </summary>
	private IEnumerator Start()
	{
		Spawna();
		yield break;
	}

	/// <summary>
	/// testSpawner makes testSpawnerNumeroPolvere powders, hidden; the gems give them out in order
	/// (indicePolverinaCreata).
	/// </summary>
	private void Spawna()
	{
		listaPolverine = new GameObject[testSpawnerNumeroPolvere];
		listaPolverineRigid = new Rigidbody[testSpawnerNumeroPolvere];
		for (int i = 0; i < testSpawnerNumeroPolvere; i++)
		{
			listaPolverine[i] = testSpawner.Instantiate(testSpawner.transform.position, Quaternion.identity);
			listaPolverine[i].SetActive(false);
			listaPolverineRigid[i] = listaPolverine[i].GetComponent<Rigidbody>();
		}
		listaPolverineList = new List<GameObject>(listaPolverine);
		listaPolverineRigidList = new List<Rigidbody>(listaPolverineRigid);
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
	/// Whether the gems gave out powder that is not yet poured into the vial.
	/// </summary>
	private bool IsPolverinaInMortaio()
	{
		return listaPolverineList.Exists(polverina => polverina.activeSelf && polverina.transform.parent != containerPolverina);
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

	/// <summary>
	/// The pour button: the powder in the mortar goes into the vial.
	/// </summary>
	public void PremiBottoneVersaPolverina()
	{
		if (!isVersandoPolverina && IsPolverinaInMortaio())
			StartCoroutine(CoroutineVersaPolverina());
	}

	/// <summary>
	/// The mortar's set gives way to the vial's, the powder falls into the vial from
	/// posizioneVersaPolverine, and from then on strokes on the vial shake it.
	/// </summary>
	private IEnumerator CoroutineVersaPolverina()
	{
		isVersandoPolverina = true;
		studioMortaio.SetActive(false);
		studioBoccetta.SetActive(true);
		foreach (GameObject polverina in listaPolverineList)
		{
			if (!polverina.activeSelf)
				continue;
			polverina.transform.SetParent(containerPolverina);
			polverina.transform.position = posizioneVersaPolverine.position;
		}
		isFaseBoccetta = true;
		isVersandoPolverina = false;
		yield break;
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

	/// <summary>
	/// The restart button: back to the mortar, the powder hidden and given out again from the first.
	/// </summary>
	public void PremiBottoneRicomincia()
	{
		isFaseBoccetta = false;
		foreach (GameObject polverina in listaPolverineList)
		{
			polverina.SetActive(false);
			polverina.transform.SetParent(testSpawner.container);
		}
		indicePolverinaCreata = 0;
		studioBoccetta.SetActive(false);
		studioMortaio.SetActive(true);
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
