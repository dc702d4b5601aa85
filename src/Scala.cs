/*
 * Drives a transform's local scale along an AnimationCurve, looping over the curve's time span and
 * interpolating between a captured start scale and a computed end scale. CalcolaScalaFinale must
 * run before playback, because it fills the end scale and captures the start scale. Update
 * advances a running keyframe and wraps it into the curve's range. It then detects cycle ends,
 * handles pauses, fires the progress events and writes the scale. PlayOneShot resets progress and
 * plays until the first detected wrap, and cosaFare runs at each wrap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scala : MonoBehaviour {

	[Tooltip("Indica se l'animazione è in riproduzione")]
	public bool isPlaying;

	[Space]
	[Tooltip("Scala finale o ammontare da sommare/sottrarre alla scala iniziale")]
	public Vector3 scalaFinale;

	[Tooltip("Scegliere se assolute o relative alla scala iniziale")]
	public TipoScala tipoScala;

	[Tooltip("Velocità in moltiplicatore, negativa per invertire comportamento")]
	public float velocita;

	[Tooltip("Velocità raggiunta con PrendeVelocitaMax")]
	public float velocitaMassima;

	[Tooltip("Chiamato alla fine di ogni ciclo dell'animazione")]
	[HideInInspector]
	public System.Action cosaFare;

	[Tooltip("Ignorare time.timescale per animazione individuale")]
	public bool timeIndipendent;
	
	[Tooltip("Non eseguire protezioni per non eseguire eccessivamente.\nDa usare su script solo durante lo start o quando necessario")]
	public bool dontRunEveryFrame;

	[Tooltip("Se la frequenza di aggiornamento è 0, allora il movimento è gestito dall'update e verrà eseguito ad ogni frame.\nScegliere un numero diverso da 0 per indicare ogni quanto l'oggetto dovrà essere spostato (utile per oggetti statici)")]
	[EnableIf("dontRunEveryFrame", false)]
	public float frequenzaAggiornamento = 0;

	[Tooltip("Come lo spostamento segue la curva nel corso del tempo")]
	public AnimationCurve curva;

	[Tooltip("Tempo tra animazioni quando l'animazione è ciclica")]
	public float pausaTraAnimazioni;

	[Tooltip("Offset dell'animazione")]
	[Range(0f,1f)]
	public float offsetAnimazione;
	[ReadOnly]
	[RangeStackable(0.1f,10f)]
	public float percentualeProgresso;

	[Space]
	[EnableInPlayMode]
	[ButtonInspector]
	[SerializeField]
	bool inspector_bottone_PlayOneShot;

	[Reordable]
	[Header("Eventi di animazione")]
	[Space]
	public EventoAnimazione[] eventiAnimazione;

	[ButtonInspector]
	[SerializeField]
	bool inspector_bottone_54;

	public enum TipoScala {
		Assoluta,
		Relativa
	}
	Transform trans;

	Vector3 scalaIniziale;

	float tempoPausa = 0;
	float currentKeyframe = 0;
	float oldKeyframe;
	bool animazioneOneShotConclusa;
	bool oneShot;
	float oldPercentualeProgresso;
	float deltaTime;

	float timerPausaTraAnimazioni=0;

	float valoreParametro;

	Vector3 scalaFinaleCalcolata;

	float timerAggiornamento;

	void Start()
	{
		trans = transform;
	}

	void AggiungiEvento()
	{
		System.Array.Resize(ref eventiAnimazione, eventiAnimazione.Length + 1);
		eventiAnimazione[eventiAnimazione.Length - 1] = new EventoAnimazione();
	}

	void Update () {

		if(timeIndipendent)
			deltaTime = Time.unscaledDeltaTime;
		else
			deltaTime = Time.deltaTime;

		// isPlaying gates Update only when dontRunEveryFrame is set; otherwise the animation keeps
		// advancing, and a finished one-shot is held still by the oneShot flag instead.
		if(dontRunEveryFrame && !isPlaying)
			return;

		// With a nonzero frequency the body runs once every frequenzaAggiornamento seconds, and
		// trans and scalaIniziale are filled lazily, with a zero vector treated as not yet
		// captured; the progress step below still uses only the current frame's deltaTime.
		if(frequenzaAggiornamento!=0)
		{
			timerAggiornamento -= deltaTime;
			if(timerAggiornamento > 0)
				return;
			timerAggiornamento = frequenzaAggiornamento;
			if(trans == null) trans = transform;
			if(scalaIniziale == Vector3.zero) scalaIniziale = trans.localScale;
		}

		if(timerPausaTraAnimazioni > 0)
		{
			timerPausaTraAnimazioni -= deltaTime;
			return;
		}

		// A wrap detected on a previous frame means a cycle ended; the pause
		// is armed, or a finished one-shot stops here.
		if(animazioneOneShotConclusa)
		{
			tempoPausa = pausaTraAnimazioni;

			if(oneShot)
			{
				isPlaying = false;
				return;
			}
			animazioneOneShotConclusa = false;
		}

		// Example: velocita 0.5 and deltaTime 0.02 add 0.01 per run, so with the last curve key at
		// time 1 the progress wraps after 100 runs.
		valoreParametro = velocita * deltaTime;

		currentKeyframe += valoreParametro;

		// The cycle length is the time of the curve's last key, so curva needs at least one key;
		// offsetAnimazione shifts the phase without touching currentKeyframe.
		percentualeProgresso = Mathf.Repeat(currentKeyframe + offsetAnimazione,curva[curva.length-1].time);

		// Any non-increase counts as a wrap, so with velocita zero or negative this holds on every
		// run.
		if(percentualeProgresso <= oldPercentualeProgresso)
		{
			animazioneOneShotConclusa = true;
			cosaFare?.Invoke();
		}

		// During the pause currentKeyframe keeps advancing while the stored old values, the events
		// and the scale stay frozen, so playback resumes at a later phase.
		if(tempoPausa > 0)
		{
			tempoPausa -= deltaTime;
			return;
		}

		oldKeyframe = currentKeyframe;

		oldPercentualeProgresso = percentualeProgresso;

		if(eventiAnimazione.Length > 0)
			for (int i = 0; i < eventiAnimazione.Length; i++)
				eventiAnimazione[i].InvocaEvento(percentualeProgresso);

		// LerpUnclamped lets curve values outside 0–1 overshoot: 1.2 from (1,1,1) toward (2,2,2)
		// gives (2.2,2.2,2.2). Until CalcolaScalaFinale runs, the target is Vector3.zero.
		float percentuale = curva.Evaluate( percentualeProgresso);

		trans.localScale = Vector3.LerpUnclamped(scalaIniziale,scalaFinaleCalcolata,percentuale);
	}

	void BottonePlayOneShot()
	{
		CalcolaScalaFinale();
		PlayOneShot();
	}

	public void PlayOneShot()
	{
		StartCoroutine(PlayOneShotCoroutine());
	}

	IEnumerator PlayOneShotCoroutine()
	{
		if(!Application.isPlaying) yield break;

		// Zeroing offsetAnimazione here drops the inspector offset for this and later cycles.
		currentKeyframe = oldKeyframe = percentualeProgresso = offsetAnimazione = oldPercentualeProgresso = 0;

		CalcolaScalaFinale();

		// Marking the one-shot together with isPlaying lets the first wrap detected
		// in Update stop playback.
		animazioneOneShotConclusa = false;
		oneShot = isPlaying = true;

		// The coroutine only waits; Update clears isPlaying at the first wrap.
		while(isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Stops the animation, leaving the scale where it is.
	/// </summary>
	public void StopProtezioning()
	{
		isPlaying = false;
	}

	/// <summary>
	/// Runs at velocitaMassima from now on.
	/// </summary>
	public void PrendeVelocitaMax()
	{
		velocita = velocitaMassima;
	}

	public void SetIsPlaying(bool val)
	{
		isPlaying = val;
	}

	void Reset()
	{
	}

	void OnValidate()
	{
		percentualeProgresso = Mathf.Repeat(percentualeProgresso,curva[curva.length-1].time);
	}

	public void CalcolaScalaFinale()
	{
		// isPlaying is cleared first, so callers that want playback must set it again, as
		// PlayOneShotCoroutine does.
		isPlaying = false;
		if(trans == null) trans = transform;
		if(scalaIniziale == Vector3.zero) scalaIniziale = trans.localScale;
		switch(tipoScala)
		{
			case TipoScala.Assoluta:
			scalaFinaleCalcolata = scalaFinale;
			break;
			case TipoScala.Relativa:
			// Relative mode adds to the current local scale, not to scalaIniziale: (1,1,1) plus
			// (0.5,0,0) gives (1.5,1,1).
			scalaFinaleCalcolata = trans.localScale + scalaFinale;
			break;
		}
	}
}

public static class ScalaExtensionMethod
{
	public static void ScalaOneShot(this GameObject oggetto)
	{
		// Does nothing when the object has no Scala component.
		Scala targetScript = oggetto.GetComponent<Scala>();
		if (targetScript != null)
		{
			targetScript.PlayOneShot();
			return;
		}
	}
}
