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

	/// <summary>
	/// The next model of modelli (after the last, the first) comes in a new round of the box.
	/// </summary>
	public void CambiaSmartphone()
	{
		if (isRicominciando)
			return;
		tipoSmartphone = modelli[(Array.FindIndex(modelli, m => m.tipoSmartphone == tipoSmartphone) + 1) % modelli.Length].tipoSmartphone;
		Ricomincia();
	}

	/// <summary>
	/// Because Start returns IEnumerator, Unity runs it as a coroutine rather than as a plain
	/// method. The box, closed in the scene, opens.
	/// </summary>
	private IEnumerator Start()
	{
		posizioneScatolaIniziale = containerScatola.localPosition;
		rotazioneCoperchioAperto = posizioneCoperchioAperto.localRotation;
		yield return new WaitForSeconds(0.5f);
		ApriScatola(0.5f);
	}

	/// <summary>
	/// While the corner is held, the peeled part follows the finger at velocitaLerpSegueDito.
	/// </summary>
	private void Update()
	{
		if (preso)
			parteStaccata.position = Vector3.Lerp(parteStaccata.position, posizioneVoluta, velocitaLerpSegueDito * Time.deltaTime);
	}

	private void ModificaAltezza()
	{
	}

	/// <summary>
	/// The finger pushes the bubbles under it away from it along the film, at velocitaMovimentoBolle.
	/// </summary>
	public void OnKeepTriggerBolle(Tocco tocco)
	{
		foreach (RaycastHit hit in tocco.hits)
		{
			BollaPellicola bolla = hit.collider.GetComponent<BollaPellicola>();
			if (bolla != null)
				bolla.transform.position += Vector3.ProjectOnPlane(bolla.transform.position - tocco.hit.point, tocco.hit.normal).normalized * velocitaMovimentoBolle * Time.deltaTime;
		}
	}

	/// <summary>
	/// The corner is taken: a return still running stops and the film follows the finger.
	/// </summary>
	public void OnPressTriggerAngolo(Tocco tocco)
	{
		preso = true;
		tweenInerziaPellicola?.Cancella();
		OnKeepTriggerAngolo(tocco);
	}

	/// <summary>
	/// The film is wanted under the finger, between limiteBasso and limiteAlto.
	/// </summary>
	public void OnKeepTriggerAngolo(Tocco tocco)
	{
		posizioneVoluta = tocco.posizioneMondo;
		posizioneVoluta.y = Mathf.Clamp(posizioneVoluta.y, limiteBasso.position.y, limiteAlto.position.y);
	}

	/// <summary>
	/// Let go after a pull longer than sogliaSwipe (pixels), the film peels off to
	/// posizioneArrivoPeelOff; otherwise it goes back to posizioneInizialeStaccata. Each move takes
	/// one second over its speed, along its curve.
	/// </summary>
	public void OnReleaseTriggerAngolo(Tocco tocco)
	{
		preso = false;
		bool peelOff = tocco.direzioneDaInizioTocco.magnitude > sogliaSwipe;
		tweenInerziaPellicola = LorrariaTween.Muovi(parteStaccata.gameObject, (peelOff ? posizioneArrivoPeelOff : posizioneInizialeStaccata).localPosition, 1f / (peelOff ? velocitaPeelOff : velocitaRitorno))
			.SetCurvaAnimazione(peelOff ? curvaAnimazionePeelOff : curvaAnimazioneRitorno);
	}

	private void ApriScatola(float tempo)
	{
		LorrariaTween.Muovi(coperchio.gameObject, posizioneCoperchioAperto.localPosition, tempo);
		LorrariaTween.Ruota(coperchio.gameObject, rotazioneCoperchioAperto, tempo);
		AudioManager.Instance.Play(suonoScatolaAperta);
	}

	private void ChiudiScatola(float tempo)
	{
		LorrariaTween.Muovi(coperchio.gameObject, posizioneCoperchioChiuso.localPosition, tempo);
		LorrariaTween.Ruota(coperchio.gameObject, rotazioneCoperchioChiuso.localRotation, tempo);
		AudioManager.Instance.Play(suonoScatolaChiusa);
	}

	private void Ricomincia()
	{
		if (!isRicominciando)
			StartCoroutine(RicominciaCoroutine());
	}

	/// <summary>
	/// The box closes and goes out; the phone of tipoSmartphone goes in with a new film; the box
	/// comes back in and opens.
	/// </summary>
	private IEnumerator RicominciaCoroutine()
	{
		isRicominciando = true;
		ChiudiScatola(0.5f);
		yield return new WaitForSeconds(0.5f);
		LorrariaTween.Muovi(containerScatola.gameObject, posizioneScatolaEsce.localPosition, 0.5f);
		yield return new WaitForSeconds(0.5f);
		ModelloSmartphone modello = Array.Find(modelli, m => m.tipoSmartphone == tipoSmartphone);
		meshSmartphone.mesh = modello.mesh;
		meshOmbra.mesh = modello.ombra;
		bottoneIphone6.SetActive(tipoSmartphone == TipoSmartphone.iPhone6);
		tweenInerziaPellicola?.Cancella();
		parteStaccata.localPosition = posizioneInizialeStaccata.localPosition;
		containerScatola.localPosition = posizioneScatolaEntra.localPosition;
		LorrariaTween.Muovi(containerScatola.gameObject, posizioneScatolaIniziale, 0.5f);
		yield return new WaitForSeconds(0.5f);
		ApriScatola(0.5f);
		isRicominciando = false;
	}

	/// <summary>
	/// Unity calls this only in the Editor to draw scene-view gizmos; it does not run in an Android
	/// build.
	/// </summary>
	private void OnDrawGizmos()
	{
	}
}
