using System;
using System.Collections.Generic;
using UnityEngine;

public class Gemme : MonoBehaviour
{
	/// <summary>
	/// Serializable lets Unity show and save Gemma entries in the listaGemme array in the
	/// Inspector.
	/// </summary>
	[Serializable]
	public class Gemma
	{
		public float vita;
		/// <summary>
		/// Private fields without SerializeField are not saved by Unity, so timerVita and
		/// coordinataMorte start at their defaults in every Gemma.
		/// </summary>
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
	public Transform posizionePressaIniziale;
	public Transform posizionePressaFinale;
	public AudioClip suonoImpatto;
	public AudioClip suonoDiscesa;
	public AudioClip[] suonoVetriRotti;
	public Transform pressaIdraulica;
	public Transform telecamera;
	/// <summary>
	/// Each Gemma keeps its own Transform, GameObject and Rigidbody references alongside its state.
	/// </summary>
	public Gemme.Gemma[] listaGemme;
	public GameObject[] listaGemmeObject;
	/// <summary>
	/// Private and not serialized, so it is empty until filled at run time.
	/// </summary>
	private Rigidbody[] listaGemmeRigid;
	/// <summary>
	/// EmissionModule is a struct, but it still changes the ParticleSystem it was taken from.
	/// </summary>
	private ParticleSystem.EmissionModule moduloEmissioneFrammenti;
	private bool premuto;
	private bool isAbbassandoPressa;
	private float volumeAttualeScintillio;
}

public class GestoreBamboo : MonoBehaviour
{
	public Rigidbody2D[] canne;
	public float gravita;
}

public class GestoreBubbleWrap : MonoBehaviour
{
	/// <summary>
	/// xRighe times yColonne gives the bubble grid size, so either being zero or negative leaves
	/// the grid empty.
	/// </summary>
	public int xRighe;
	public int yColonne;
	public GameObject[] bolle;
	public BollaImballaggio[] bolleImballaggio;
	public GameObject prefabBolla;
	public float tempoRigenerazione;
	public float marginTop;
	public float marginLeft;
	public float distanzaX;
	public float distanzaY;
	public int scoppiate;
	private int scoppiateTotale;
	public int bolleDaGenerare;
	public Sprite[] spriteBolleSane;
	public Sprite[] spriteBolleRotte;
	public TextMesh scrittaBolle;
	public AudioClip[] suoniBolla;
	public AudioClip suonoApplauso;

	public static GestoreBubbleWrap instance;
	/// <summary>Editor mode: every bubble shows the sprite of the chosen background (sfondo).</summary>
	public bool isEditor;
	public int sfondo;
	/// <summary>Set while the wrap is all popped and waits to regenerate: bubbles take no touch.</summary>
	public bool scoperta;
	/// <summary>The fingertip that pops the bubbles it comes near, and the finger the bubbles tint towards.</summary>
	public Transform deditoIndice;
	public Transform deditoProssimita;
	public int numScoppiate;
	public List<BollaImballaggio> bolleVisibili = new List<BollaImballaggio>();

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Lays the bubbles out in a grid of xRighe by yColonne from the top left margins.
	/// </summary>
	private void Start()
	{
		bolle = new GameObject[xRighe * yColonne];
		for (int i = 0; i < bolle.Length; i++)
		{
			bolle[i] = Instantiate(prefabBolla, transform);
			bolle[i].transform.localPosition = new Vector3(marginLeft + i % xRighe * distanzaX, -marginTop - i / xRighe * distanzaY, 0f);
			BollaImballaggio bolla = bolle[i].GetComponent<BollaImballaggio>();
			bolla.Inizializza(i);
			bolleVisibili.Add(bolla);
		}
		bolleImballaggio = bolleVisibili.ToArray();
	}

	/// <summary>
	/// Counts the popped bubbles on the label; when all are popped, applause, and the wrap
	/// regenerates after tempoRigenerazione.
	/// </summary>
	public void controllaTutteScoppiate()
	{
		scoppiate = 0;
		foreach (BollaImballaggio bolla in bolleVisibili)
			if (bolla.scoppiata) scoppiate++;
		scrittaBolle.text = (scoppiateTotale + scoppiate).ToString();
		if (!scoperta && scoppiate == bolleVisibili.Count)
		{
			scoperta = true;
			AudioManager.Instance.Play(suonoApplauso);
			Invoke(nameof(Rigenera), tempoRigenerazione);
		}
	}

	private void Rigenera()
	{
		scoppiateTotale += scoppiate;
		scoppiate = 0;
		for (int i = 0; i < bolleVisibili.Count; i++) bolleVisibili[i].Rigenera(i);
		scoperta = false;
	}
}
