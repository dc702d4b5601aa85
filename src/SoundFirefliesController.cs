/*
 * Lays out a grid of touchable fireflies between two edge anchors, sized to the camera's view
 * height, and reacts to each touch. A touch comes in through Toccato, which plays the next melody
 * note, advances the shared colour, starts that firefly's ring-by-ring burst and pushes the
 * camera's target toward it. Update then eases the camera toward that target while the target
 * drifts back to rest. Start must run before any touch, because it caches the note wait and the
 * camera's rest position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoundFirefliesController : MonoBehaviour
{
	[Header("Volume")] public float volume;
	public float spazioOrizzontale;
	public float spazioVerticale;
	public float tempoMinimoTraNote;
	public float modificatoreMovimentoCamera;
	public float ampiezzaMovimentoCamera;
	public float velocitaLerpMovimentoCamera;
	[Header("Tempo")] public float tempoTraNote;
	public Color[] colori;
	public int coloreAttuale;
	/// <summary>
	/// Index into melodia.spartito, advanced and wrapped by SuonaCoroutine.
	/// </summary>
	[ReadOnly] public int notaCorrente;
	[Header("Melodia")] public Melodia melodia;
	/// <summary>
	/// True for tempoMinimoTraNote after each note; touches arriving during that time are dropped
	/// whole, with no colour change, burst or camera push.
	/// </summary>
	private bool isSuonando;
	public AudioClip[] note;
	public Transform telecameraTrans;
	public Camera telecamera;
	public Transform container;
	public GameObject prefabFirefly;
	public SoundFirefly prefabFireflyScript;
	public AncoraAiBordi ancoraSinistra;
	public AncoraAiBordi ancoraDestra;
	public AudioSource[] listaAudioSources;
	/// <summary>
	/// Indexed [column, row]: column 0 sits on the left anchor and row 0 is the bottom row.
	/// </summary>
	public SoundFirefly[,] fireflies;
	private Vector3 posizioneLocaleCamera;
	private Vector3 posizioneWantedCamera;
	[SerializeField] [ButtonInspector] [EnableInPlayMode] private bool inspector_bottone_33;
	[SerializeField] [ButtonInspector] [EnableInPlayMode] private bool prova;
	private int righe;
	private int colonne;
	[ButtonInspector] [SerializeField] [EnableInPlayMode] private bool inspector_bottone_17;
	/// <summary>
	/// Built once in Start, so later changes to tempoMinimoTraNote do not alter the wait between
	/// notes.
	/// </summary>
	private WaitForSeconds attesaNota;
	private void SuonaMelodia()
	{
	}

	private IEnumerator SuonaMelodiaCoroutine()
	{
		return null;
	}

	private void NotaCasuale()
	{
	}

	private IEnumerator NotaCasualeCoroutine()
	{
		return null;
	}

	private void Start()
	{
		attesaNota = new WaitForSeconds(tempoMinimoTraNote);
		posizioneLocaleCamera = telecameraTrans.localPosition;
		posizioneWantedCamera = posizioneLocaleCamera;
		GeneraFireflies();
	}

	/// <summary>
	/// The camera eases toward where a touched firefly pushed it, and that point back to rest.
	/// </summary>
	private void Update()
	{
		// Lerp clamps its factor to 1, so a large speed times a long frame snaps the camera
		// straight to the target.
		telecameraTrans.localPosition = Vector3.Lerp(telecameraTrans.localPosition, posizioneWantedCamera, velocitaLerpMovimentoCamera * Time.deltaTime);
		posizioneWantedCamera = Vector3.Lerp(posizioneWantedCamera, posizioneLocaleCamera, modificatoreMovimentoCamera * Time.deltaTime);
	}

	/// <summary>
	/// Fills the screen between the two edge anchors with a grid of fireflies, spazioOrizzontale
	/// and spazioVerticale apart, in the current colour.
	/// </summary>
	public void GeneraFireflies()
	{
		foreach (Transform vecchia in container) Destroy(vecchia.gameObject);
		// The +1 counts the column on the left anchor: anchors at -4 and 4 with spacing 1.5 give
		// floor(5.33)+1 = 6 columns, the last at 3.5.
		colonne = Mathf.FloorToInt((ancoraDestra.transform.position.x - ancoraSinistra.transform.position.x) / spazioOrizzontale) + 1;
		// orthographicSize is half the view height: size 5 with spacing 1.5 gives floor(6.67) = 6
		// rows.
		righe = Mathf.FloorToInt(2f * telecamera.orthographicSize / spazioVerticale);
		fireflies = new SoundFirefly[colonne, righe];
		// Centres the rows on the camera: 6 rows 1.5 apart start 3.75 below it and end 3.75 above.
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

	public SoundFirefly[] PrendiCerchio(SoundFirefly firefly, int larghezza = 1)
	{
		var cerchio = new System.Collections.Generic.List<SoundFirefly>();
		for (int x = -larghezza; x <= larghezza; x++)
			for (int y = -larghezza; y <= larghezza; y++)
			{
				// Keeps only cells exactly larghezza steps away on the square ring: up to 8 for 1
				// and 16 for 2. An all-off-grid ring returns empty, which ends
				// EsplodiDirettamente's loop.
				if (Mathf.Max(Mathf.Abs(x), Mathf.Abs(y)) != larghezza) continue;
				SoundFirefly vicina = PrendiFireflyInPosizione(firefly.posizione.x + x, firefly.posizione.y + y);
				if (vicina != null) cerchio.Add(vicina);
			}
		return cerchio.ToArray();
	}

	public SoundFirefly PrendiFireflyInPosizione(int posizioneX, int posizioneY)
	{
		if (posizioneX < 0 || posizioneY < 0 || posizioneX >= colonne || posizioneY >= righe) return null;
		return fireflies[posizioneX, posizioneY];
	}

	public void Suona()
	{
		StartCoroutine(SuonaCoroutine());
	}

	/// <summary>
	/// Plays the melody's next note (a Pausa is silent) and holds the next one back for
	/// tempoMinimoTraNote.
	/// </summary>
	private IEnumerator SuonaCoroutine()
	{
		isSuonando = true;
		Melodia.Note nota = melodia.spartito[notaCorrente];
		// Wraps after the last note: with 4 notes, index 3 becomes 0.
		notaCorrente = (notaCorrente + 1) % melodia.spartito.Count;
		if (nota != Melodia.Note.Pausa)
			listaAudioSources[notaCorrente % listaAudioSources.Length].PlayOneShot(note[(int)nota - 1], volume);
		yield return attesaNota;
		isSuonando = false;
	}

	public void Toccato(SoundFirefly firefly)
	{
		if (isSuonando) return;
		Suona();
		// The colour advances before painting: with 3 colours, index 2 wraps to 0.
		coloreAttuale = (coloreAttuale + 1) % colori.Length;
		firefly.Colora(colori[coloreAttuale]);
		StartCoroutine(firefly.EsplodiDirettamente());
		// The camera sways toward the touched firefly.
		posizioneWantedCamera = posizioneLocaleCamera + Vector3.ClampMagnitude(firefly.transform.position - telecameraTrans.position, 1f) * ampiezzaMovimentoCamera;
	}
}
