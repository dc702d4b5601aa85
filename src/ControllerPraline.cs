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

	public void RenderTextureInizializzata(RenderTexture texture)
	{
	}

	private IEnumerator InizializzaCoroutine()
	{
		return null;
	}

	private void ApriInvolucro()
	{
	}

	private void ChiudiInvolucro()
	{
	}

	private void SetAperturaInvolucro(float valore)
	{
	}

	private void Update()
	{
	}

	public void SelezionaPralina(int pralina)
	{
	}

	private void EntraPralina()
	{
	}

	private IEnumerator EntraPralinaCoroutine()
	{
		return null;
	}

	private void MettiCioccolatoInVassoio()
	{
	}

	private IEnumerator MettiCioccolatoInVassoioCoroutine()
	{
		return null;
	}

	public void PulsanteProssimaPralina()
	{
	}

	public void ProssimaPralina()
	{
	}

	private IEnumerator ProssimaPralinaCoroutine()
	{
		return null;
	}

	public void PulsanteChiudiVassoioPremuto()
	{
	}

	private void ChiudiVassoio()
	{
	}

	private IEnumerator ChiudiVassoioCoroutine()
	{
		return null;
	}

	public void OnPress(Tocco tocco)
	{
	}

	public void OnKeep(Tocco tocco)
	{
	}

	public void OnRelease(Tocco tocco)
	{
	}

	private void OnApplicationQuit()
	{
	}
}
