using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class FpsPerformanceTuner : MonoBehaviour
{
	private bool IsPlaying()
	{
		return default(bool);
	}

	private void AggiungiEvento()
	{
	}

	private IEnumerator Start()
	{
		return null;
	}

	private IEnumerator Controllo()
	{
		return null;
	}

	public void OnValidate()
	{
	}

	private void OrdinaEventi()
	{
	}

	public void Attiva()
	{
	}

	public void Disattiva()
	{
	}

	[Tooltip("Attivo all'avvio?")]
	public bool onStart;

	[Tooltip("Attende un po' prima di attivarsi")]
	public float delayOnStart;

	/// <summary>
	/// The check interval is the reciprocal: a value of 4 means one check every 0.25 seconds.
	/// </summary>
	[Tooltip("Numero di volte al secondo in cui viene controllato il FPS e, quindi, valutato l'invio di eventi")]
	public float frequenzaInvocazioneEventi;

	/// <summary>
	/// Shown read-only in the inspector, so it can be watched at runtime but not edited there.
	/// </summary>
	[ReadOnly]
	public int fasciaAttuale;

	[Space]
	[Colorato]
	[Reordable]
	public FpsPerformanceTuner.EventoFPS[] listaEventi;

	/// <summary>
	/// These bool fields only host inspector buttons; the first string must match a method name in
	/// this class, so renaming AggiungiEvento, OrdinaEventi, Attiva or Disattiva silently unlinks
	/// the button.
	/// </summary>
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

	/// <summary>
	/// The EnableIf argument is a name pattern string and must stay in step with this field's name.
	/// </summary>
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
		}

		public void ChiamaEventoSopra()
		{
		}

		[Header("Sotto la soglia")]
		public int sogliaFPS;

		/// <summary>
		/// This field only places the "Sopra la soglia" header in the inspector and holds no
		/// setting.
		/// </summary>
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
