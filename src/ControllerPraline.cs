using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ControllerPraline : MonoBehaviour
{
	// Campi

	public ControllerPraline.Modalita modalitaCorrente;

	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_21;

	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_231;

	/// <summary>
	/// The Range attribute only limits the Inspector slider to 0..1. Values assigned from code are
	/// not clamped, so anything written here must keep itself within that range.
	/// </summary>
	[Range(0f, 1f)]
	public float aperturaAngoloAltoSX;

	[Range(0f, 1f)]
	public float aperturaAngoloAltoDX;

	[Range(0f, 1f)]
	public float aperturaAngoloBassoSX;

	[Range(0f, 1f)]
	public float aperturaAngoloBassoDX;

	public float modificatoreScartoccio;

	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_32;

	public CameraDrawTexture scriptCheDisegna;

	public Transizione pulsanteAvanti;

	public Transizione pulsanteResetta;

	public Transizione pulsanteChiudiVassoio;

	public Transizione tutorialScarto;

	public Transizione tutorialAppiattito;

	public GameObject coperchioVassoio;

	public Transform pernoCamera;

	public int pralinaCorrente;

	[ReadOnly]
	public GameObject gameObjectPralinaCorrente;

	[ReadOnly]
	public SkinnedMeshRenderer meshInvolucroCorrente;

	[ReadOnly]
	public Material materialePralinaCorrente;

	[ReadOnly]
	public Transform cioccolatinoCorrente;

	/// <summary>
	/// This is a List, so it can hold any number of entries and may be empty. Code that indexes it
	/// with pralinaCorrente should check the count first.
	/// </summary>
	public List<Pralina> listaPraline;

	public Transform[] posizioniPralineInVassoio;

	public Transform posizionePralinaFuori;

	public Transform posizionePralinaCentrale;

	public Transform posizioneIncartoSpostato;

	public Transform posizioneIncartoFuori;

	public Transform posizioneIncartoDaAppiattire;

	public Transform posizioneCameraVassoio;

	public Transform toccoAppiattente;

	public TrailRenderer trailToccoAppiattente;

	public SpriteRenderer spriteToccoAppiattente;

	/// <summary>
	/// This is private and not marked SerializeField, so Unity does not save it with the scene. It
	/// starts as null.
	/// </summary>
	private Texture splatmap;

	public AudioClip[] suoniScartoccio;

	public AudioClip suonoVassoioChiuso;

	public AudioClip suonoCioccolato;

	public AudioClip suonoFoglio;

	public AudioClip suonoFoglioDue;

	public Transform transformTriggerScarto;

	private bool isCambiandoFase;

	private bool canTap;

	// Enums

	public enum Modalita
	{
		/// <summary>
		/// The current phase is held in modalitaCorrente. Each phase takes one of these values.
		/// </summary>
		ScartaPralina,
		AppiattisciFoglio
	}

	/// <summary>
	/// Serializable lets Unity show and save each entry of listaPraline in the Inspector. Without
	/// it, the list would appear empty in the editor and keep no data.
	/// </summary>
	[Serializable]
	public class Pralina
	{
		public GameObject gameObjectPralina;

		public SkinnedMeshRenderer meshInvolucro;

		public Material materiale;

		public Transform cioccolatino;
	}

	// Métodos

	/// <summary>
	/// The drawing texture is ready: the first praline comes in.
	/// </summary>
	public void RenderTextureInizializzata(RenderTexture texture)
	{
		splatmap = texture;
		StartCoroutine(InizializzaCoroutine());
	}

	private IEnumerator InizializzaCoroutine()
	{
		SelezionaPralina(0);
		yield return EntraPralinaCoroutine();
	}

	private void ApriInvolucro()
	{
		SetAperturaInvolucro(1f);
	}

	private void ChiudiInvolucro()
	{
		SetAperturaInvolucro(0f);
	}

	/// <summary>
	/// Opens the four corners of the wrapper alike, from 0 closed to 1 open.
	/// </summary>
	private void SetAperturaInvolucro(float valore)
	{
		aperturaAngoloAltoSX = aperturaAngoloAltoDX = aperturaAngoloBassoSX = aperturaAngoloBassoDX = Mathf.Clamp01(valore);
	}

	/// <summary>
	/// The corners' opening drives the wrapper's four blend shapes, in the order of the fields.
	/// </summary>
	private void Update()
	{
		if (meshInvolucroCorrente == null)
			return;
		meshInvolucroCorrente.SetBlendShapeWeight(0, aperturaAngoloAltoSX * 100f);
		meshInvolucroCorrente.SetBlendShapeWeight(1, aperturaAngoloAltoDX * 100f);
		meshInvolucroCorrente.SetBlendShapeWeight(2, aperturaAngoloBassoSX * 100f);
		meshInvolucroCorrente.SetBlendShapeWeight(3, aperturaAngoloBassoDX * 100f);
	}

	public void SelezionaPralina(int pralina)
	{
		pralinaCorrente = pralina;
		gameObjectPralinaCorrente = listaPraline[pralina].gameObjectPralina;
		meshInvolucroCorrente = listaPraline[pralina].meshInvolucro;
		materialePralinaCorrente = listaPraline[pralina].materiale;
		cioccolatinoCorrente = listaPraline[pralina].cioccolatino;
	}

	private void EntraPralina()
	{
		StartCoroutine(EntraPralinaCoroutine());
	}

	/// <summary>
	/// The wrapped praline slides in from outside to the centre, ready to be unwrapped.
	/// </summary>
	private IEnumerator EntraPralinaCoroutine()
	{
		canTap = false;
		ChiudiInvolucro();
		modalitaCorrente = Modalita.ScartaPralina;
		gameObjectPralinaCorrente.SetActive(true);
		yield return Sposta(gameObjectPralinaCorrente.transform, posizionePralinaFuori.position, posizionePralinaCentrale.position);
		canTap = true;
	}

	private IEnumerator Sposta(Transform oggetto, Vector3 da, Vector3 a)
	{
		for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
		{
			oggetto.position = Vector3.Lerp(da, a, t);
			yield return null;
		}
		oggetto.position = a;
	}

	private void MettiCioccolatoInVassoio()
	{
		StartCoroutine(MettiCioccolatoInVassoioCoroutine());
	}

	/// <summary>
	/// The unwrapped chocolate goes to its place in the tray and the wrapper waits to be flattened.
	/// </summary>
	private IEnumerator MettiCioccolatoInVassoioCoroutine()
	{
		canTap = false;
		AudioManager.Instance.Play(suonoCioccolato);
		cioccolatinoCorrente.SetParent(posizioniPralineInVassoio[pralinaCorrente], true);
		yield return Sposta(cioccolatinoCorrente, cioccolatinoCorrente.position, posizioniPralineInVassoio[pralinaCorrente].position);
		yield return Sposta(gameObjectPralinaCorrente.transform, gameObjectPralinaCorrente.transform.position, posizioneIncartoDaAppiattire.position);
		modalitaCorrente = Modalita.AppiattisciFoglio;
		pulsanteAvanti.Appari();
		canTap = true;
	}

	public void PulsanteProssimaPralina()
	{
		pulsanteAvanti.Scompari();
		ProssimaPralina();
	}

	public void ProssimaPralina()
	{
		if (!isCambiandoFase)
			StartCoroutine(ProssimaPralinaCoroutine());
	}

	/// <summary>
	/// The flattened wrapper leaves and the next praline comes in; after the last one the tray can
	/// be closed.
	/// </summary>
	private IEnumerator ProssimaPralinaCoroutine()
	{
		isCambiandoFase = true;
		AudioManager.Instance.Play(suonoFoglioDue);
		yield return Sposta(gameObjectPralinaCorrente.transform, gameObjectPralinaCorrente.transform.position, posizioneIncartoFuori.position);
		gameObjectPralinaCorrente.SetActive(false);
		if (pralinaCorrente + 1 < listaPraline.Count)
		{
			SelezionaPralina(pralinaCorrente + 1);
			yield return EntraPralinaCoroutine();
		}
		else
			pulsanteChiudiVassoio.Appari();
		isCambiandoFase = false;
	}

	public void PulsanteChiudiVassoioPremuto()
	{
		pulsanteChiudiVassoio.Scompari();
		ChiudiVassoio();
	}

	private void ChiudiVassoio()
	{
		StartCoroutine(ChiudiVassoioCoroutine());
	}

	private IEnumerator ChiudiVassoioCoroutine()
	{
		coperchioVassoio.SetActive(true);
		yield return Sposta(pernoCamera, pernoCamera.position, posizioneCameraVassoio.position);
		AudioManager.Instance.Play(suonoVassoioChiuso);
	}

	/// <summary>
	/// Unwrapping starts with a rustle; flattening puts the flattening touch under the finger.
	/// </summary>
	public void OnPress(Tocco tocco)
	{
		if (!canTap)
			return;
		if (modalitaCorrente == Modalita.ScartaPralina)
		{
			AudioManager.Instance.Play(suoniScartoccio);
			return;
		}
		AudioManager.Instance.Play(suonoFoglio);
		toccoAppiattente.position = tocco.posizioneMondo;
		trailToccoAppiattente.Clear();
		trailToccoAppiattente.emitting = true;
	}

	/// <summary>
	/// Dragging opens the wrapper by modificatoreScartoccio per unit; once open the chocolate goes
	/// in the tray. While flattening the touch follows the finger.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		if (!canTap)
			return;
		if (modalitaCorrente == Modalita.ScartaPralina)
		{
			SetAperturaInvolucro(aperturaAngoloAltoSX + tocco.deltaPosizioneMondo.magnitude * modificatoreScartoccio);
			if (aperturaAngoloAltoSX >= 1f)
				MettiCioccolatoInVassoio();
			return;
		}
		toccoAppiattente.position = tocco.posizioneMondo;
	}

	public void OnRelease(Tocco tocco)
	{
		trailToccoAppiattente.emitting = false;
	}

	// Nothing the toy changes outlives the session: the wrappers' materials and meshes are
	// scene instances.
	private void OnApplicationQuit()
	{
	}
}
