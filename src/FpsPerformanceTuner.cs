/*
 * Watches the smoothed frame rate at a set rate and fires UnityEvents when it crosses thresholds
 * set in the inspector. Start, after an optional delay, or the inspector button calls Attiva,
 * which sorts the list and starts the Controllo coroutine. Disattiva stops it. fasciaPrecedente
 * keeps the last band, so each crossing fires its events once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class FpsPerformanceTuner : MonoBehaviour
{
	private bool IsPlaying()
	{
		return Application.isPlaying;
	}

	private void AggiungiEvento()
	{
		Array.Resize(ref listaEventi, listaEventi.Length + 1);
		// Adds one slot and puts a new entry at the end, leaving the order unchanged until
		// OrdinaEventi runs.
		listaEventi[listaEventi.Length - 1] = new EventoFPS();
	}

	private IEnumerator Start()
	{
		if (!onStart) yield break;
		yield return new WaitForSeconds(delayOnStart);
		Attiva();
	}

	/// <summary>
	/// The band is how many thresholds the frame rate is under (the list runs from the highest
	/// threshold down): going down a band calls the crossed thresholds' eventoSottoFPS, going up
	/// their eventoSopraFPS.
	/// </summary>
	private IEnumerator Controllo()
	{
		while (isAttivo)
		{
			yield return new WaitForSeconds(1f / frequenzaInvocazioneEventi);
			// A smoothDeltaTime of 0.02 s gives 50 fps.
			float fps = 1f / Time.smoothDeltaTime;
			// With thresholds 60, 30 and 15 at 20 fps, two thresholds are above the rate, so the
			// band is 2.
			fasciaAttuale = Array.FindAll(listaEventi, e => fps < e.sogliaFPS).Length;
			// Going from band 0 to band 2 calls eventoSottoFPS on the 60 and 30 entries. A later
			// rise to 40 fps (band 1) calls only the 30 entry's eventoSopraFPS in the loop below.
			for (int i = fasciaPrecedente; i < fasciaAttuale; i++)
				listaEventi[i].ChiamaEventoSotto();
			for (int i = fasciaPrecedente - 1; i >= fasciaAttuale; i--)
				listaEventi[i].ChiamaEventoSopra();
			fasciaPrecedente = fasciaAttuale;
		}
	}

	/// <summary>
	/// Marks the thresholds that another entry repeats.
	/// </summary>
	public void OnValidate()
	{
		// Each entry is counted against all entries, itself included, so a count above 1 means
		// another entry has the same threshold.
		foreach (var evento in listaEventi)
			evento.erroreDuplicato = Array.FindAll(listaEventi, e => e.sogliaFPS == evento.sogliaFPS).Length > 1;
	}

	/// <summary>
	/// Orders the thresholds from the highest down.
	/// </summary>
	private void OrdinaEventi()
	{
		Array.Sort(listaEventi, (a, b) => b.sogliaFPS.CompareTo(a.sogliaFPS));
	}

	public void Attiva()
	{
		if (isAttivo) return;
		isAttivo = true;
		// The band is used as an index from the top, so the list must be sorted highest first
		// before the checks start.
		OrdinaEventi();
		// Because the band starts at 0, the first check fires eventoSottoFPS for every threshold
		// that is already above the frame rate.
		fasciaPrecedente = 0;
		coroutineControllo = StartCoroutine(Controllo());
	}

	public void Disattiva()
	{
		// Clearing the flag would only end the loop at its next wake-up, while StopCoroutine ends
		// it at once.
		isAttivo = false;
		if (coroutineControllo != null) StopCoroutine(coroutineControllo);
	}

	[Tooltip("Attivo all'avvio?")]
	public bool onStart;

	[Tooltip("Attende un po' prima di attivarsi")]
	public float delayOnStart;

	[Tooltip("Numero di volte al secondo in cui viene controllato il FPS e, quindi, valutato l'invio di eventi")]
	public float frequenzaInvocazioneEventi;

	[ReadOnly]
	public int fasciaAttuale;

	[Space]
	[Colorato]
	[Reordable]
	public FpsPerformanceTuner.EventoFPS[] listaEventi;

	[SerializeField]
	[ButtonInspector("AggiungiEvento", "Aggiungi Evento", new object[]
	{
	})]
	private bool inspector_bottone_45;

	[SerializeField]
	[ButtonInspector("OrdinaEventi", "Ordina", new object[]
	{
	})]
	private bool inspector_bottone_451;

	[HideInInspector]
	public bool isAttivo;

	[EnableIf("{string_bool_inspector_bottone_18}")]
	[SerializeField]
	[ButtonInspector("Attiva", "Attiva", new object[]
	{
	})]
	private bool inspector_bottone_18;

	[EnableIf("{string_bool_inspector_bottone_118}")]
	[SerializeField]
	[ButtonInspector("Disattiva", "Disattiva", new object[]
	{
	})]
	private bool inspector_bottone_118;

	private Coroutine coroutineControllo;

	private int fasciaPrecedente;

	[System.Serializable]
	public class EventoFPS
	{
		public void ChiamaEventoSotto()
		{
			eventoSottoFPS.Invoke();
		}

		public void ChiamaEventoSopra()
		{
			eventoSopraFPS.Invoke();
		}

		[Header("Sotto la soglia")]
		public int sogliaFPS;

		[EnableIf("{string_bool_inspector_header_46}")]
		[HeaderStackable("Sopra la soglia")]
		[SerializeField]
		private bool inspector_header_46;

		[Header("Eventi chiamati quando il FPS scende sotto la soglia sopra")]
		public UnityEvent eventoSottoFPS;

		[Header("Eventi chiamati quando il FPS sale sopra la soglia sotto")]
		public UnityEvent eventoSopraFPS;

		[HideInInspector]
		public bool erroreDuplicato;
	}
}
