/*
 * Polls an acceleration reading at a fixed interval after a startup delay, smooths it and raises
 * events when the toy starts or stops moving. Update counts frame time until delayInizializzazione
 * has passed, then calls Aggiorna once every frequenzaPolling seconds. Each poll takes its reading
 * from the injected value first, then WASD, then the device sensor. The toy counts as moving as
 * soon as a reading crosses the threshold, but as still only after enough polls below it. onMuovi
 * and onFerma fire on a change of state, and onUpdate fires on every poll.
 */
using UnityEngine;

public class AccelerometroEventi : MonoBehaviour {

	[Header("Impostazioni piattaforma"), Tooltip("Se almeno uno dei due assi supera questa soglia il giocattolo viene considerato in movimento")] public float sogliaMagnitudineFermo;
	[Tooltip("Se ci sono sotto la soglia magnitudine per un tempo superiore a questa soglia, il giocattolo viene considerato fermo")] public float sogliaTempoFermo;
	[Tooltip("Frequenza di rilevamento dell'accelerometro, viene usata anche come deltaTime per i lerp")] public float frequenzaPolling;
	[Tooltip("Velocita con cui verr&agrave; interpolata la velocit&agrave; in tempo reale dell'accelerometro")] public float velocitaLerp;
	[Tooltip("Se si aggiorna sia con un 'lerp' calcolato in base alla distanza tra i due punti")] public bool accelerazioneSmoothOnEvento;
	[Tooltip("Tempo in attesa che non vengono rilevati eventi prima di iniziare la tranmissione degli eventi. Serve ad aspettare che l'accelerometro inizi a inviare dati effettivamente buoni")]
	public float delayInizializzazione;
	
	[Header("EventiFisici")] public UnityEventVector3 onMuovi;
	[Header("onUpdate")] public UnityEventVector3 onUpdate;
	[Header("onFerma")] public UnityEventVector3 onFerma;
	
	[Tooltip("Per abilitare log in fase di build")] public bool debugLog;
	[Tooltip("Per abilitare controlli particolari per android e simulare il tablet")] public bool muoviConWASD = false;
	[Tooltip("Per iniettare un valore con cui muovere il personaggio, ha la precedenza sull'accelerometro")] public bool iniettaAccelerazione;
	[Tooltip("Accelerazione iniettata in scena"), EnableIf("iniettaAccelerazione")] public Vector3 accelerazioneIniettata;

	//Contatori per frequenza
	float timerFrequenza;
	float secondiFrequenza;
	/// <summary>
	/// Grows by one nominal poll interval per poll spent below the threshold and drops to zero on
	/// any reading above it.
	/// </summary>
	float timerFermo;
	float timerInizializzazione;

	//Letture
	[ReadOnly] public Vector3 accelerazioneRaw;  //accelerazione in xyz
	[HideInInspector] public Vector3 oldAccelerazioneRaw;
	[ReadOnly] public Vector3 accelerazioneSmooth; //accelerazione smoothly in xyz
	
	[ReadOnly] public bool isFermo;
	bool wasFermo;

	// Use this for initialization
	void Start () {
		// Because both flags start true, the first poll above the threshold fires onMuovi, and
		// onFerma cannot fire before the toy has moved.
		isFermo = wasFermo = true;
		timerInizializzazione = 0;
	}

	/// <summary>
	/// Waits delayInizializzazione, then polls once every frequenzaPolling seconds.
	/// </summary>
	void Update () {
		if (timerInizializzazione < delayInizializzazione)
		{
			timerInizializzazione += Time.deltaTime;
			return;
		}
		timerFrequenza += Time.deltaTime;
		if (timerFrequenza < frequenzaPolling) return;
		// Setting the timer to zero drops any time beyond the interval, so polls never come closer
		// together than frequenzaPolling, but can drift later by up to a frame each.
		timerFrequenza = 0;
		Aggiorna();
	}

	/// <summary>
	/// One poll: reads the acceleration (injected, WASD or the sensor), smooths it, tells moving
	/// from still and raises onMuovi / onFerma on a change of state and onUpdate every poll.
	/// </summary>
	void Aggiorna() {
		// Smoothing and the still timer both use the nominal interval, not the measured time
		// between polls.
		secondiFrequenza = frequenzaPolling;
		oldAccelerazioneRaw = accelerazioneRaw;
		if (iniettaAccelerazione) accelerazioneRaw = accelerazioneIniettata;
		else if (muoviConWASD) accelerazioneRaw = new Vector3((Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0), (Input.GetKey(KeyCode.W) ? 1 : 0) - (Input.GetKey(KeyCode.S) ? 1 : 0), 0);
		else accelerazioneRaw = Input.acceleration;

		// Lerp clamps its factor to 0..1, so with velocitaLerp 5 and frequenzaPolling 0.1 the
		// smoothed value moves halfway to the raw reading on each poll, and any product of 1 or
		// more snaps it straight to the raw reading.
		accelerazioneSmooth = Vector3.Lerp(accelerazioneSmooth, accelerazioneRaw, velocitaLerp * secondiFrequenza);
		// The events hand over the smoothed reading when accelerazioneSmoothOnEvento is set, else the raw one.
		Vector3 accelerazione = accelerazioneSmoothOnEvento ? accelerazioneSmooth : accelerazioneRaw;

		// Only x and y are tested and z is ignored; a value equal to the threshold counts as
		// still.
		if (Mathf.Abs(accelerazioneRaw.x) > sogliaMagnitudineFermo || Mathf.Abs(accelerazioneRaw.y) > sogliaMagnitudineFermo)
		{
			timerFermo = 0;
			isFermo = false;
		}
		else
		{
			timerFermo += secondiFrequenza;
			// With frequenzaPolling 0.25 and sogliaTempoFermo 0.6, the timer reads 0.25, 0.5 and
			// then 0.75, so the toy becomes still on the third quiet poll.
			if (timerFermo > sogliaTempoFermo) isFermo = true;
		}

		if (wasFermo && !isFermo) onMuovi.Invoke(accelerazione);
		if (!wasFermo && isFermo) onFerma.Invoke(accelerazione);
		// wasFermo is updated after both checks, so each change of state raises its event exactly
		// once.
		wasFermo = isFermo;
		onUpdate.Invoke(accelerazione);

		if (debugLog) Debug.Log("Accelerometro: raw " + accelerazioneRaw + " smooth " + accelerazioneSmooth + (isFermo ? " fermo" : " in movimento"));
	}

	public Vector3 GetAccelerazioneRaw() { return accelerazioneRaw; }

	public Vector3 GetAccelerazioneSmooth() { return accelerazioneSmooth; }

	void OnDrawGizmos() {
		Gizmos.color = isFermo ? Color.green : Color.red;
		Gizmos.DrawLine(transform.position, transform.position + accelerazioneSmooth);
	}
}
