/*
 * Holds the tuning and state of a hydraulic press toy and its gems. It covers timings, speeds,
 * volume steps, shadow alphas, separate curves for the press going down and up, and the scene's
 * particles, sounds and transforms. Each gem is a Gemma record that keeps its Transform,
 * GameObject and Rigidbody together with a life value and an active flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Gemme : MonoBehaviour
{
	/// <summary>
	/// Being serializable lets the Inspector show and edit each Gemma's public fields inside
	/// listaGemme.
	/// </summary>
	[Serializable]
	public class Gemma
	{
		public float vita;
		private float timerVita;
		public bool isAttiva;
		public Transform transform;
		public GameObject gameObject;
		public Rigidbody rigidbody;
		private float coordinataMorte;
	}

	public int numeroGemmeMassime;
	public float tempoPerCreareGemma;
	public float potenzaVelocitaGemma;
	public float volumeMassimoScintillio;
	public float velocitaLerpSuonoScintillio;
	public float frequenzaAggiornamentoGemme;
	public float coordinataMorteGemme;
	public float velocitaPressaGiu;
	public float velocitaPressaSu;
	public float burstMinima;
	public float burstMassima;
	public float incrementoVolume;
	public float decrementoVolume;
	public float alfaOmbraGiu;
	public float alfaOmbraSu;
	public SpriteRenderer ombraPressa;
	public AnimationCurve curvaPressaGiu;
	public AnimationCurve curvaPressaSu;
	private float timerAggiornamentoGemme;
	private float timerCreazioneGemma;
	public GameObject pulsanteEntraPressa;
	public bool canTap;
	[ReadOnly]
	public int numeroGemmeAttuali;
	public ParticleSystem particellaCreazione;
	public ParticleSystem particelleEsplosione;
	public GameObject prefabGemma;
	public Transform containerGemme;
	public AudioSource suonoScintillio;
	/// <summary>
	/// These two transforms mark the press's start and end positions.
	/// </summary>
	public Transform posizionePressaIniziale;
	public Transform posizionePressaFinale;
	public AudioClip suonoImpatto;
	public AudioClip suonoDiscesa;
	public AudioClip[] suonoVetriRotti;
	public Transform pressaIdraulica;
	public Transform telecamera;
	public Gemme.Gemma[] listaGemme;
	public GameObject[] listaGemmeObject;
	private Rigidbody[] listaGemmeRigid;
	private ParticleSystem.EmissionModule moduloEmissioneFrammenti;
	private bool premuto;
	private bool isAbbassandoPressa;
	private float volumeAttualeScintillio;
}
