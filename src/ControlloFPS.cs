/*
 * Unity component that keeps an inspector list of EventoFPS entries, each pairing an FPS threshold
 * and a number of seconds with two UnityEvents that its methods invoke. Reset starts the list
 * empty and AggiungiEvento grows it by one entry; private average, frame and timer fields sit
 * alongside.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ControlloFPS : MonoBehaviour
{
	// Fields
	[HeaderStackable]
	[SerializeField]
	private bool inspector_header_29;

	[Space]
	[Reordable]
	[Colorato]
	public EventoFPS[] listaEventi;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_45;

	private float mediaFPS;

	private int frame;

	private float timer;

	// Methods
	private void AggiungiEvento()
	{
		// Reads Length first, so listaEventi must be non-null, which Reset ensures; a 2-entry
		// array becomes a new 3-entry copy.
		Array.Resize(ref listaEventi, listaEventi.Length + 1);
		// EventoFPS is a class, so the new last slot is null until this assignment.
		listaEventi[listaEventi.Length - 1] = new EventoFPS();
	}

	private void Reset()
	{
		// Unity calls Reset when the component is added or reset in the editor.
		listaEventi = new EventoFPS[0];
	}

	[Serializable]
	public class EventoFPS
	{
		// Fields
		[Header("Se il frame rate scende sotto questa soglia in FPS")]
		public int sogliaFPS;

		[Header("Telecamera sotto soglia per questo numero di secondi")]
		public float secondiDaMonitorare;

		[Header("Chiama l\'evento scelto")]
		public UnityEvent eventoSottoFPS;

		[Header("Così come appena superi la soglia, chiama l\'evento scelto")]
		public UnityEvent eventoSopraFPS;

		// Methods
		public void ChiamaEventoSotto()
		{
			eventoSottoFPS.Invoke();
		}

		public void ChiamaEventoSopra()
		{
			eventoSopraFPS.Invoke();
		}
	}
}
