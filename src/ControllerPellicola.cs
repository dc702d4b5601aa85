using Book.UI;
using GiocaAncora;
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ControllerPellicola : MonoBehaviour
{
	/// <summary>
	/// Each ModelloSmartphone entry carries one of these values in its tipoSmartphone field.
	/// </summary>
	public enum TipoSmartphone
	{
		iPhone6,
		iPhoneX,
		Samsung
	}

	/// <summary>
	/// Without Serializable, Unity would not show the nested class in the Inspector or save it, so
	/// the modelli array could not be edited there.
	/// </summary>
	[Serializable]
	public class ModelloSmartphone
	{
		public TipoSmartphone tipoSmartphone;

		public Mesh mesh;

		public Mesh ombra;

		public float altezzaPellicola;

		/// <summary>
		/// Materials for one model; the colour the player can pick comes from this array.
		/// </summary>
		public Material[] coloriDisponibili;
	}

	public TipoSmartphone tipoSmartphone;

	public float velocitaLerpSegueDito;

	public float velocitaMovimentoBolle;

	public float rotazionePellicola;

	public float altezza;

	public Vector3 offsetEtichetta;

	public float intervalloDiPiegaEtichetta;

	public float offsetPiega;

	public float sogliaSwipe;

	public float velocitaRitorno;

	public AnimationCurve curvaAnimazioneRitorno;

	public float velocitaPeelOff;

	public AnimationCurve curvaAnimazionePeelOff;

	public float alfaEtichettaIniziale;

	/// <summary>
	/// One entry per phone model, pairing its type with its body mesh, shadow mesh, film height and
	/// colours.
	/// </summary>
	public ModelloSmartphone[] modelli;

	public Transform posizioneInizialeStaccata;

	public Transform parteAttaccata;

	public Transform parteStaccata;

	public Transform maschera;

	public Transform gradiente;

	public Transform ombra;

	public Transform mascheraOmbra;

	public Transform etichetta;

	public Transform meshEtichetta;

	public Transform limiteAlto;

	public Transform limiteBasso;

	public Vector3 posizioneVoluta;

	public Transform posizioneArrivoPeelOff;

	public Transform triggerAngoloPellicola;

	public MeshFilter meshSmartphone;

	public MeshRenderer meshRendererSmartphone;

	public MeshFilter meshOmbra;

	public GameObject bottoneIphone6;

	public Image etichettaImage;

	public BollaPellicola[] bollePellicola;

	public AudioClip suonoScatolaAperta;

	public AudioClip suonoScatolaChiusa;

	public Touchable touchablePellicola;

	public Transizione tutorial;

	public Transform coperchio;

	public Transform containerScatola;

	public Transform posizioneScatolaEsce;

	public Transform posizioneScatolaEntra;

	public Transform posizioneCoperchioChiuso;

	public Transform posizioneCoperchioAperto;

	public Transform rotazioneCoperchioChiuso;

	private Vector3 posizioneScatolaIniziale;

	private bool isRicominciando;

	private Box boxSmartphone;

	[SerializeField]
	private bool inspector_bottone_66;

	private Tween tweenInerziaPellicola;

	private Vector3 scalaInizialeTriggerAngolo;

	public bool canTap;

	private bool preso;

	private Vector3 posizioneCoperchioApertoIniziale;

	private Quaternion rotazioneCoperchioAperto;

	[SerializeField]
	private bool inspector_bottone_103;

	private void Prova()
	{
	}

	public void CambiaSmartphone()
	{
	}

	/// <summary>
	/// Because Start returns IEnumerator, Unity runs it as a coroutine rather than as a plain
	/// method.
	/// </summary>
	private IEnumerator Start()
	{
		return null;
	}

	private void Update()
	{
	}

	private void ModificaAltezza()
	{
	}

	public void OnKeepTriggerBolle(Tocco tocco)
	{
	}

	public void OnPressTriggerAngolo(Tocco tocco)
	{
	}

	public void OnKeepTriggerAngolo(Tocco tocco)
	{
	}

	public void OnReleaseTriggerAngolo(Tocco tocco)
	{
	}

	private void ApriScatola(float tempo)
	{
	}

	private void ChiudiScatola(float tempo)
	{
	}

	private void Ricomincia()
	{
	}

	private IEnumerator RicominciaCoroutine()
	{
		return null;
	}

	/// <summary>
	/// Unity calls this only in the Editor to draw scene-view gizmos; it does not run in an Android
	/// build.
	/// </summary>
	private void OnDrawGizmos()
	{
	}
}
