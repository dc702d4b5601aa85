using Il2CppDummyDll;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[Token(Token = "0x200038B")]
public class SoundFirefliesController : MonoBehaviour
{
	/// <summary>
	/// Inspector fields under the "Volume" header, tuned in the editor rather than set from code.
	/// </summary>
	[Token(Token = "0x4001ECD")] [FieldOffset(Offset = "0x18")] [Header("Volume")] public float volume;
	[Token(Token = "0x4001ECE")] [FieldOffset(Offset = "0x1C")] public float spazioOrizzontale;
	[Token(Token = "0x4001ECF")] [FieldOffset(Offset = "0x20")] public float spazioVerticale;
	[Token(Token = "0x4001ED0")] [FieldOffset(Offset = "0x24")] public float tempoMinimoTraNote;
	[Token(Token = "0x4001ED1")] [FieldOffset(Offset = "0x28")] public float modificatoreMovimentoCamera;
	[Token(Token = "0x4001ED2")] [FieldOffset(Offset = "0x2C")] public float ampiezzaMovimentoCamera;
	[Token(Token = "0x4001ED3")] [FieldOffset(Offset = "0x30")] public float velocitaLerpMovimentoCamera;
	/// <summary>
	/// Fields under the "Tempo" header. notaCorrente is ReadOnly, so it can be watched in the
	/// inspector but not edited there.
	/// </summary>
	[Token(Token = "0x4001ED4")] [FieldOffset(Offset = "0x34")] [Header("Tempo")] public float tempoTraNote;
	/// <summary>
	/// coloreAttuale is a plain int that can go outside the bounds of colori. Keep it within the
	/// array length wherever it is used as an index.
	/// </summary>
	[Token(Token = "0x4001ED5")] [FieldOffset(Offset = "0x38")] public Color[] colori;
	[Token(Token = "0x4001ED6")] [FieldOffset(Offset = "0x40")] public int coloreAttuale;
	[Token(Token = "0x4001ED7")] [FieldOffset(Offset = "0x44")] [ReadOnly] public int notaCorrente;
	[Token(Token = "0x4001ED8")] [FieldOffset(Offset = "0x48")] [Header("Melodia")] public Melodia melodia;
	[Token(Token = "0x4001ED9")] [FieldOffset(Offset = "0x50")] private bool isSuonando;
	[Token(Token = "0x4001EDA")] [FieldOffset(Offset = "0x58")] public AudioClip[] note;
	[Token(Token = "0x4001EDB")] [FieldOffset(Offset = "0x60")] public Transform telecameraTrans;
	[Token(Token = "0x4001EDC")] [FieldOffset(Offset = "0x68")] public Camera telecamera;
	[Token(Token = "0x4001EDD")] [FieldOffset(Offset = "0x70")] public Transform container;
	[Token(Token = "0x4001EDE")] [FieldOffset(Offset = "0x78")] public GameObject prefabFirefly;
	[Token(Token = "0x4001EDF")] [FieldOffset(Offset = "0x80")] public SoundFirefly prefabFireflyScript;
	[Token(Token = "0x4001EE0")] [FieldOffset(Offset = "0x88")] public AncoraAiBordi ancoraSinistra;
	[Token(Token = "0x4001EE1")] [FieldOffset(Offset = "0x90")] public AncoraAiBordi ancoraDestra;
	[Token(Token = "0x4001EE2")] [FieldOffset(Offset = "0x98")] public AudioSource[] listaAudioSources;
	/// <summary>
	/// The grid of spawned fireflies, with two indices per cell. SoundFirefly.posizione stores a
	/// Vector2Int that names a cell in this grid.
	/// </summary>
	[Token(Token = "0x4001EE3")] [FieldOffset(Offset = "0xA0")] public SoundFirefly[,] fireflies;
	/// <summary>
	/// The camera's resting local position and the position it is moving toward. Together they
	/// describe the sway that the camera modificatore, ampiezza and lerp fields tune.
	/// </summary>
	[Token(Token = "0x4001EE4")] [FieldOffset(Offset = "0xA8")] private Vector3 posizioneLocaleCamera;
	[Token(Token = "0x4001EE5")] [FieldOffset(Offset = "0xB4")] private Vector3 posizioneWantedCamera;
	/// <summary>
	/// Serialized bool fields with ButtonInspector and EnableInPlayMode, so they can be used from
	/// the inspector while the game runs.
	/// </summary>
	[Token(Token = "0x4001EE6")] [FieldOffset(Offset = "0xC0")] [SerializeField] [ButtonInspector] [EnableInPlayMode] private bool inspector_bottone_33;
	[Token(Token = "0x4001EE7")] [FieldOffset(Offset = "0xC1")] [SerializeField] [ButtonInspector] [EnableInPlayMode] private bool prova;
	[Token(Token = "0x4001EE8")] [FieldOffset(Offset = "0xC4")] private int righe;
	[Token(Token = "0x4001EE9")] [FieldOffset(Offset = "0xC8")] private int colonne;
	[Token(Token = "0x4001EEA")] [FieldOffset(Offset = "0xCC")] [ButtonInspector] [SerializeField] [EnableInPlayMode] private bool inspector_bottone_17;
	/// <summary>
	/// A WaitForSeconds that a coroutine can yield again and again. Reusing one instance avoids a
	/// new allocation for each note.
	/// </summary>
	[Token(Token = "0x4001EEB")] [FieldOffset(Offset = "0xD0")] private WaitForSeconds attesaNota;
	/// <summary>
	/// Void entry point that goes with SuonaMelodiaCoroutine. The IEnumerator only runs once it is
	/// passed to StartCoroutine.
	/// </summary>
	[Token(Token = "0x6001766")] [Address(RVA = "0x8B7FBC", Offset = "0x8B7FBC", VA = "0x8B7FBC")]
	private void SuonaMelodia()
	{
	}

	/// <summary>
	/// Returns an IEnumerator, so it only advances while Unity's coroutine scheduler drives it. It
	/// stops if this component's GameObject is deactivated.
	/// </summary>
	[Token(Token = "0x6001767")]
	[Address(RVA = "0x8B7FE8", Offset = "0x8B7FE8", VA = "0x8B7FE8")]
	private IEnumerator SuonaMelodiaCoroutine()
	{
		return null;
	}

	[Token(Token = "0x6001768")]
	[Address(RVA = "0x8B8054", Offset = "0x8B8054", VA = "0x8B8054")]
	private void NotaCasuale()
	{
	}

	[Token(Token = "0x6001769")]
	[Address(RVA = "0x8B8080", Offset = "0x8B8080", VA = "0x8B8080")]
	private IEnumerator NotaCasualeCoroutine()
	{
		return null;
	}

	[Token(Token = "0x600176A")]
	[Address(RVA = "0x8B80EC", Offset = "0x8B80EC", VA = "0x8B80EC")]
	private void Start()
	{
		attesaNota = new WaitForSeconds(tempoMinimoTraNote);
		posizioneLocaleCamera = telecameraTrans.localPosition;
		posizioneWantedCamera = posizioneLocaleCamera;
		GeneraFireflies();
	}

	[Token(Token = "0x600176B")]
	[Address(RVA = "0x8B8568", Offset = "0x8B8568", VA = "0x8B8568")]
	/// <summary>
	/// The camera eases toward where a touched firefly pushed it, and that point back to rest.
	/// </summary>
	private void Update()
	{
		telecameraTrans.localPosition = Vector3.Lerp(telecameraTrans.localPosition, posizioneWantedCamera, velocitaLerpMovimentoCamera * Time.deltaTime);
		posizioneWantedCamera = Vector3.Lerp(posizioneWantedCamera, posizioneLocaleCamera, modificatoreMovimentoCamera * Time.deltaTime);
	}

	[Token(Token = "0x600176C")]
	[Address(RVA = "0x8B81C0", Offset = "0x8B81C0", VA = "0x8B81C0")]
	/// <summary>
	/// Fills the screen between the two edge anchors with a grid of fireflies, spazioOrizzontale
	/// and spazioVerticale apart, in the current colour.
	/// </summary>
	public void GeneraFireflies()
	{
		foreach (Transform vecchia in container) Destroy(vecchia.gameObject);
		colonne = Mathf.FloorToInt((ancoraDestra.transform.position.x - ancoraSinistra.transform.position.x) / spazioOrizzontale) + 1;
		righe = Mathf.FloorToInt(2f * telecamera.orthographicSize / spazioVerticale);
		fireflies = new SoundFirefly[colonne, righe];
		float yIniziale = telecamera.transform.position.y - (righe - 1) * spazioVerticale / 2f;
		for (int x = 0; x < colonne; x++)
			for (int y = 0; y < righe; y++)
			{
				Vector3 posizione = new Vector3(ancoraSinistra.transform.position.x + x * spazioOrizzontale, yIniziale + y * spazioVerticale, container.position.z);
				SoundFirefly firefly = Instantiate(prefabFirefly, posizione, Quaternion.identity, container).GetComponent<SoundFirefly>();
				firefly.Inizializza(this, x, y);
				firefly.Colora(colori[coloreAttuale]);
				fireflies[x, y] = firefly;
			}
	}

	/// <summary>
	/// larghezza defaults to 1. The result is an array that can be passed to the EsplodiCatena
	/// extension on SoundFirefly[].
	/// </summary>
	[Token(Token = "0x600176D")]
	[Address(RVA = "0x8B883C", Offset = "0x8B883C", VA = "0x8B883C")]
	public SoundFirefly[] PrendiCerchio(SoundFirefly firefly, int larghezza = 1)
	{
		var cerchio = new System.Collections.Generic.List<SoundFirefly>();
		for (int x = -larghezza; x <= larghezza; x++)
			for (int y = -larghezza; y <= larghezza; y++)
			{
				if (Mathf.Max(Mathf.Abs(x), Mathf.Abs(y)) != larghezza) continue;
				SoundFirefly vicina = PrendiFireflyInPosizione(firefly.posizione.x + x, firefly.posizione.y + y);
				if (vicina != null) cerchio.Add(vicina);
			}
		return cerchio.ToArray();
	}

	/// <summary>
	/// Takes separate x and y ints, in the same form SoundFirefly.Inizializza receives its grid
	/// position.
	/// </summary>
	[Token(Token = "0x600176E")]
	[Address(RVA = "0x8B9390", Offset = "0x8B9390", VA = "0x8B9390")]
	public SoundFirefly PrendiFireflyInPosizione(int posizioneX, int posizioneY)
	{
		if (posizioneX < 0 || posizioneY < 0 || posizioneX >= colonne || posizioneY >= righe) return null;
		return fireflies[posizioneX, posizioneY];
	}

	[Token(Token = "0x600176F")]
	[Address(RVA = "0x8B9418", Offset = "0x8B9418", VA = "0x8B9418")]
	public void Suona()
	{
		StartCoroutine(SuonaCoroutine());
	}

	[Token(Token = "0x6001770")]
	[Address(RVA = "0x8B9450", Offset = "0x8B9450", VA = "0x8B9450")]
	/// <summary>
	/// Plays the melody's next note (a Pausa is silent) and holds the next one back for
	/// tempoMinimoTraNote.
	/// </summary>
	private IEnumerator SuonaCoroutine()
	{
		isSuonando = true;
		Melodia.Note nota = melodia.spartito[notaCorrente];
		notaCorrente = (notaCorrente + 1) % melodia.spartito.Count;
		if (nota != Melodia.Note.Pausa)
			listaAudioSources[notaCorrente % listaAudioSources.Length].PlayOneShot(note[(int)nota - 1], volume);
		yield return attesaNota;
		isSuonando = false;
	}

	/// <summary>
	/// Takes the touched SoundFirefly as its argument.
	/// </summary>
	[Token(Token = "0x6001771")]
	[Address(RVA = "0x8B94BC", Offset = "0x8B94BC", VA = "0x8B94BC")]
	public void Toccato(SoundFirefly firefly)
	{
		if (isSuonando) return;
		Suona();
		coloreAttuale = (coloreAttuale + 1) % colori.Length;
		firefly.Colora(colori[coloreAttuale]);
		StartCoroutine(firefly.EsplodiDirettamente());
		// The camera sways toward the touched firefly.
		posizioneWantedCamera = posizioneLocaleCamera + Vector3.ClampMagnitude(firefly.transform.position - telecameraTrans.position, 1f) * ampiezzaMovimentoCamera;
	}
}
