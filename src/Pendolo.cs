/// <summary>
/// Swings the object back and forth about one axis, shaped by a curve, with pauses between cycles,
/// a phase offset and timed events.
/// </summary>
public class Pendolo : UnityEngine.MonoBehaviour
{
	// Fields
	[UnityEngine.Tooltip("stato di riproduzione dell'animazione")]
	public bool isPlaying;
	[UnityEngine.Tooltip("l'asse di rotazione del pendolo")]
	[UnityEngine.Space]
	[UnityEngine.SerializeField]
	private Asse asseRotazione;
	[UnityEngine.Tooltip("angolo di rotazione")]
	public float angolo;
	[UnityEngine.Tooltip("velocità angolare di rotazione")]
	public float velocita;
	[UnityEngine.Tooltip("true = indipendente da timeScale - false = utilizza deltaTime")]
	public bool timeIndipendent;
	[UnityEngine.Tooltip("curva di interpolazione")]
	public UnityEngine.AnimationCurve curva;
	[UnityEngine.Tooltip("tempo in secondi da attendere fra una ripetizione e l'altra")]
	public float pausaTraAnimazioni;
	/// <summary>
	/// Kept between 0 and 1, so it shifts the phase by a fraction of the cycle, e.g. 0.5 starts
	/// half a cycle ahead.
	/// </summary>
	[UnityEngine.Tooltip("per sfalsare l'animazione di un certo valore, tra 0 e 1 - utile per fare riprodurre una animazione non all'unisono a più oggetti")]
	[UnityEngine.Range(0, 1)]
	public float offsetAnimazione;
	/// <summary>
	/// Read only in the inspector; shows the current progress through the cycle.
	/// </summary>
	[ReadOnly]
	[RangeStackable]
	public float percentualeProgresso;
	[EnableInPlayMode]
	[UnityEngine.Space]
	[UnityEngine.SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_PlayOneShot;
	/// <summary>
	/// Each entry pairs an event with the progress value at which it fires.
	/// </summary>
	[UnityEngine.Space]
	[UnityEngine.Header("Eventi - tuple di (evento, valoreEvento)")]
	[Reordable]
	public EventoAnimazione[] eventiAnimazione;
	/// <summary>
	/// The swing's current value on the curve: 0 at rest, 1 at the full angle.
	/// </summary>
	public float TargetX => currentKeyframe;
	/// <summary>
	/// How far the pendulum is from rest now, in degrees (angolo times the curve's value, either side).
	/// </summary>
	public float angle => UnityEngine.Mathf.Abs(angolo * currentKeyframe);
	/// <summary>
	/// The sign toys read TargetX with when they turn it into an angle of their own.
	/// </summary>
	public static int Segno = 1;
	[UnityEngine.SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_54;
	/// <summary>
	/// Rotation at setup, used as the base the swing angle is added to.
	/// </summary>
	private UnityEngine.Vector3 angoliIniziali;
	private UnityEngine.Transform trans;
	private float tempo;
	private float valoreParametro;
	private float currentKeyframe;
	private float oldPercentualeProgresso;
	private float tempoNormalizzato;
	private float deltaTime;
	private float timerPausaTraAnimazioni;
	private bool animazioneOneShotConclusa;

	private void Start()
	{
		trans = transform;
		angoliIniziali = trans.localEulerAngles;
	}

	/// <summary>
	/// Advances the cycle by velocita and turns the object by angolo times the curve about its axis;
	/// after each cycle it waits pausaTraAnimazioni, and a one-shot stops at its first cycle's end.
	/// </summary>
	private void Update()
	{
		deltaTime = timeIndipendent ? UnityEngine.Time.unscaledDeltaTime : UnityEngine.Time.deltaTime;
		if (!isPlaying)
			return;
		if (timerPausaTraAnimazioni > 0)
		{
			timerPausaTraAnimazioni -= deltaTime;
			return;
		}

		float durata = curva[curva.length - 1].time;
		valoreParametro = velocita * deltaTime;
		tempo += valoreParametro;
		percentualeProgresso = UnityEngine.Mathf.Repeat(tempo + offsetAnimazione * durata, durata);
		if (percentualeProgresso < oldPercentualeProgresso)
		{
			timerPausaTraAnimazioni = pausaTraAnimazioni;
			if (animazioneOneShotConclusa)
			{
				isPlaying = false;
				percentualeProgresso = 0;
			}
		}
		oldPercentualeProgresso = percentualeProgresso;

		currentKeyframe = curva.Evaluate(percentualeProgresso);
		UnityEngine.Vector3 angoli = angoliIniziali;
		angoli[(int)asseRotazione] += angolo * currentKeyframe;
		trans.localEulerAngles = angoli;

		tempoNormalizzato = percentualeProgresso / durata;
		foreach (EventoAnimazione evento in eventiAnimazione)
			evento.InvocaEvento(tempoNormalizzato);
	}

	/// <summary>
	/// One swing given by a push, over when the pendulum is back at rest.
	/// </summary>
	public System.Collections.IEnumerator Inerzia()
	{
		PlayOneShot();
		while (isPlaying)
			yield return null;
	}

	/// <summary>
	/// One swing from the start of the curve, then the pendulum rests.
	/// </summary>
	public void PlayOneShot()
	{
		tempo = percentualeProgresso = oldPercentualeProgresso = timerPausaTraAnimazioni = offsetAnimazione = 0;
		animazioneOneShotConclusa = isPlaying = true;
	}
}
