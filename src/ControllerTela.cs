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
		this.posizioneVoluta = this.pennello.position;
	}

	private void Start()
	{
		this.CambiaColore();
	}

	/// <summary>
	/// Lifts the canvas away (the sprays stop and touches are off), clears it and brings it back.
	/// </summary>
	public void TogliTela()
	{
		if (this.isChangingTela)
		{
			return;
		}
		this.isChangingTela = true;
		this.touchable.SetActive(false);
		this.BloccaSpruzzi();
		LorrariaTween.Muovi(this.tela, this.posizioneTelaSu.localPosition, 0.5f).SetOnComplete(this.TelaCambiata);
	}

	private void MettiTela()
	{
		LorrariaTween.Muovi(this.tela, this.posizioneTela.localPosition, 0.5f).SetOnComplete(delegate
		{
			this.isChangingTela = false;
			this.touchable.SetActive(true);
		});
	}

	private void TelaCambiata()
	{
		this.scriptDisegna.Resetta();
		this.layerOrder = 0;
		this.MettiTela();
	}

	/// <summary>
	/// The drawing's render texture is ready: the canvas shows it.
	/// </summary>
	public void Inizializza(RenderTexture renderTexture)
	{
		this.materialeTela.mainTexture = renderTexture;
	}

	public void ColoreSuccessivo()
	{
		this.coloreAttuale = (this.coloreAttuale + 1) % this.colori.Length;
		this.CambiaColore();
	}

	public void CambiaColoreBlu()
	{
		this.ImpostaColore(Color.blue);
	}

	public void CambiaColoreRosso()
	{
		this.ImpostaColore(Color.red);
	}

	public void CambiaColoreVerde()
	{
		this.ImpostaColore(Color.green);
	}

	public void CambiaColore()
	{
		this.ImpostaColore(this.colori[this.coloreAttuale]);
	}

	private void ImpostaColore(Color nuovoColore)
	{
		this.colore = nuovoColore;
		this.immagineColoreSelezionato.color = nuovoColore;
		this.pennelloSprite.color = nuovoColore;
		this.trailPennello.startColor = this.trailPennello.endColor = nuovoColore;
	}

	public void BloccaSpruzzi()
	{
		this.poolSpruzzi.DisattivaTutti();
	}

	public void PoolInizializzato()
	{
		this.spruzzi = this.poolSpruzzi.GetArrayFromPool<SpruzzoInchiostro>();
		this.poolInizializzato = true;
	}

	/// <summary>
	/// The brush eases toward where the finger wants it.
	/// </summary>
	private void Update()
	{
		this.pennello.position = Vector3.Lerp(this.pennello.position, this.posizioneVoluta, this.velocitaPennello * Time.deltaTime);
	}

	/// <summary>
	/// Tilting the device pushes the ink drops still running down that way.
	/// </summary>
	public void EventoAccelerometro(Vector3 accelerazione)
	{
		foreach (GocciaInchiostro goccia in MaestroSprite.Instance.pools["Inchiostro"].GetArrayFromPool<GocciaInchiostro>())
		{
			if (goccia.isActiveAndEnabled)
			{
				goccia.accelerazione = accelerazione * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Dragging leaves a splash every sogliaLascioSpruzzo of the way.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		this.posizioneVoluta = tocco.posizioneMondo;
		this.distanzaPercorsa += tocco.deltaPosizioneMondo.magnitude;
		if (this.distanzaPercorsa >= this.sogliaLascioSpruzzo)
		{
			this.distanzaPercorsa = 0f;
			this.Spara(tocco.posizioneMondo, this.colore);
		}
	}

	public void OnPress(Tocco tocco)
	{
		this.posizioneVoluta = tocco.posizioneMondo;
		this.distanzaPercorsa = 0f;
		this.trailPennello.emitting = true;
		this.Spara(tocco.posizioneMondo, this.colore);
	}

	/// <summary>
	/// The brush goes back to its rest position.
	/// </summary>
	public void OnRelease(Tocco tocco)
	{
		this.trailPennello.emitting = false;
		this.posizioneVoluta = this.posizioneSpruzzoIniziale.position;
	}

	/// <summary>
	/// A splash of ink of that colour at that point, over the earlier ones, with a drop sound.
	/// </summary>
	public void Spara(Vector3 posizione, Color colore)
	{
		if (!this.poolInizializzato || this.isChangingTela)
		{
			return;
		}
		GameObject spruzzo = this.poolSpruzzi.Istanzia(posizione);
		if (spruzzo == null)
		{
			return;
		}
		spruzzo.GetComponent<SpruzzoInchiostro>().Spruzza(colore, this.layerOrder++);
		AudioManager.Instance.Play(this.suoniGocce, 1f, 0.1f);
	}
}
