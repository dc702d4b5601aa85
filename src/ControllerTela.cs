using System;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// Controller for the painting scene; touch arrives through OnPress, OnKeep and OnRelease with a
/// Tocco, and tilt arrives through EventoAccelerometro.
/// </summary>
public class ControllerTela : MonoBehaviour
{
	/// <summary>
	/// This heading sits above poolSpruzzi, so every public field below it is grouped under it in
	/// the inspector until the next Header.
	/// </summary>
	[Header("Riferimenti Unity Editor")]
	public PoolSystem poolSpruzzi;

	public Transform posizioneSpruzzoIniziale;

	public float sogliaLascioSpruzzo;

	public Transform pennello;

	public float velocitaPennello;

	public TrailRenderer trailPennello;

	public SpriteRenderer pennelloSprite;

	public CameraDrawTexture scriptDisegna;

	public GameObject tela;

	public Transform posizioneTela;

	public Transform posizioneTelaSu;

	public GameObject touchable;

	public Image immagineColoreSelezionato;

	public AudioClip[] suoniGocce;

	public Color[] colori;

	public int coloreAttuale = 0;

	public Color colore;

	private int layerOrder = 0;

	public Material materialeTela;

	private Vector3 posizioneVoluta;

	private SpruzzoInchiostro[] spruzzi;

	private bool poolInizializzato = false;

	private bool isChangingTela = false;

	/// <summary>
	/// These four flags are serialized private fields, so they appear in the inspector while
	/// staying hidden from other scripts.
	/// </summary>
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_211;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_24;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_21;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_22;

	private float distanzaPercorsa;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	public void TogliTela()
	{
	}

	private void MettiTela()
	{
	}

	private void TelaCambiata()
	{
	}

	public void Inizializza(RenderTexture renderTexture)
	{
	}

	public void ColoreSuccessivo()
	{
	}

	public void CambiaColoreBlu()
	{
	}

	public void CambiaColoreRosso()
	{
	}

	public void CambiaColoreVerde()
	{
	}

	public void CambiaColore()
	{
	}

	public void BloccaSpruzzi()
	{
	}

	public void PoolInizializzato()
	{
	}

	private void Update()
	{
	}

	public void EventoAccelerometro(Vector3 accelerazione)
	{
	}

	public void OnKeep(Tocco tocco)
	{
	}

	public void OnPress(Tocco tocco)
	{
	}

	public void OnRelease(Tocco tocco)
	{
	}

	public void Spara(Vector3 posizione, Color colore)
	{
	}
}
