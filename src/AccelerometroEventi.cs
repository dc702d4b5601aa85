using UnityEngine;

public class AccelerometroEventi : MonoBehaviour {

	[Header("Impostazioni piattaforma"), Tooltip("Se almeno uno dei due assi supera questa soglia il giocattolo viene considerato in movimento")] public float sogliaMagnitudineFermo;
	/// <summary>
	/// For example, with 0.5 the toy must stay under sogliaMagnitudineFermo for more than half a
	/// second before it counts as still.
	/// </summary>
	[Tooltip("Se ci sono sotto la soglia magnitudine per un tempo superiore a questa soglia, il giocattolo viene considerato fermo")] public float sogliaTempoFermo;
	[Tooltip("Frequenza di rilevamento dell'accelerometro, viene usata anche come deltaTime per i lerp")] public float frequenzaPolling;
	[Tooltip("Velocita con cui verr&agrave; interpolata la velocit&agrave; in tempo reale dell'accelerometro")] public float velocitaLerp;
	[Tooltip("Se si aggiorna sia con un 'lerp' calcolato in base alla distanza tra i due punti")] public bool accelerazioneSmoothOnEvento;
	/// <summary>
	/// No event is sent until this many seconds have passed, because early readings are unreliable.
	/// </summary>
	[Tooltip("Tempo in attesa che non vengono rilevati eventi prima di iniziare la tranmissione degli eventi. Serve ad aspettare che l'accelerometro inizi a inviare dati effettivamente buoni")]
	public float delayInizializzazione;
	
	/// <summary>
	/// Raised when movement starts.
	/// </summary>
	[Header("EventiFisici")] public UnityEventVector3 onMuovi;
	[Header("onUpdate")] public UnityEventVector3 onUpdate;
	/// <summary>
	/// Raised when movement stops.
	/// </summary>
	[Header("onFerma")] public UnityEventVector3 onFerma;
	
	[Tooltip("Per abilitare log in fase di build")] public bool debugLog;
	[Tooltip("Per abilitare controlli particolari per android e simulare il tablet")] public bool muoviConWASD = false;
	/// <summary>
	/// The injected value takes precedence over both the sensor and WASD input.
	/// </summary>
	[Tooltip("Per iniettare un valore con cui muovere il personaggio, ha la precedenza sull'accelerometro")] public bool iniettaAccelerazione;
	[Tooltip("Accelerazione iniettata in scena"), EnableIf("iniettaAccelerazione")] public Vector3 accelerazioneIniettata;

	//Contatori per frequenza
	float timerFrequenza;
	/// <summary>
	/// Counters paced by frequenzaPolling rather than by the frame rate.
	/// </summary>
	float secondiFrequenza;
	float timerFermo;
	float timerInizializzazione;

	//Letture
	[ReadOnly] public Vector3 accelerazioneRaw;  //accelerazione in xyz
	/// <summary>
	/// Reading from the previous poll, kept to compare against the new one.
	/// </summary>
	[HideInInspector] public Vector3 oldAccelerazioneRaw;
	[ReadOnly] public Vector3 accelerazioneSmooth; //accelerazione smoothly in xyz
	
	[ReadOnly] public bool isFermo;
	/// <summary>
	/// Paired with isFermo so start and stop events fire only on a change of state.
	/// </summary>
	bool wasFermo;

	// Use this for initialization
	void Start () {}

	void Update () {}

	void Aggiorna() {}

	public Vector3 GetAccelerazioneRaw() { return Vector3.zero; }

	public Vector3 GetAccelerazioneSmooth() { return Vector3.zero; }

	void OnDrawGizmos() {}	
}
