/*
 * Shakes its own object around the local position it had in Awake, using anchoredPosition when
 * there is a RectTransform and localPosition otherwise. Each LateUpdate sums an optional constant,
 * the falloff of nearby VolumeShaker volumes and the running one-shots, then clamps the sum to
 * 0..1. Every tempoMovimento seconds it picks a new random target scaled by that sum and eases
 * from the previous target along curvaMovimento. Volumes come from CercaVolumi (on enable, at a
 * set rate, or from an inspector button) or from RegistraVolume and UnregistraVolume.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class Shaker : MonoBehaviour
{
	private bool IsRicercaManuale()
	{
		return metodoRicercaVolumi == TipoRicercaVolumi.Manuale;
	}

	private bool IsRicercaContinua()
	{
		return metodoRicercaVolumi == TipoRicercaVolumi.Continua;
	}

	private bool IsRicercaObserver()
	{
		return metodoRicercaVolumi == TipoRicercaVolumi.Observer;
	}

	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		isUI = rectTransform != null;
		// Captured once. Every offset is added to this value, so any other movement of the object
		// while it shakes is overwritten.
		posizioneLocalIniziale = isUI ? (Vector3)rectTransform.anchoredPosition : transform.localPosition;
		// Keeps both lists non-null, because LateUpdate and RegistraVolume use them without
		// checks.
		if (listaVolumi == null) listaVolumi = new List<VolumeShaker>();
		if (listaOneShot == null) listaOneShot = new List<OneShotShake>();
	}

	private void OnEnable()
	{
		if (usaVolumi && cercaVolumiOnEnable)
			CercaVolumi();
	}

	/// <summary>
	/// Sums the constant, the volumes near this object and the running one-shots into intensita,
	/// then moves the object around its starting local position by that much.
	/// </summary>
	private void LateUpdate()
	{
		if (!attivo)
		{
			// Puts the object back at its start only on the first inactive frame. After that the
			// position is no longer written.
			if (wasAttivo)
				Sposta(Vector3.zero);
			wasAttivo = false;
			return;
		}
		wasAttivo = true;

		float valore = usaCostante ? intensitaCostante : 0f;
		if (usaVolumi)
		{
			// The timer grows only in Continua mode. With a frequency of 4 the search runs each
			// 0.25 s. With 0, the limit is infinity, so it never runs.
			if (IsRicercaContinua() && (timerAggiornamentoRicercaVolumi += Time.deltaTime) >= 1f / frequenzaAggiornamentoRicercaVolumi)
			{
				timerAggiornamentoRicercaVolumi = 0f;
				CercaVolumi();
			}
			foreach (VolumeShaker volume in listaVolumi)
			{
				if (volume == null || (!volume.attivo && !prendiAncheVolumiInattivi))
					continue;
				// For example, raggio 10 and distanza 4 evaluate the curve at 0.6. If the curve
				// returns 0.6 and intensitaAlCentro is 50, this adds 0.3. Volumes at or past their
				// radius add nothing.
				float distanza = Vector3.Distance(transform.position, volume.transform.position);
				if (distanza < volume.raggio)
					valore += volume.curvaFalloff.Evaluate(1f - distanza / volume.raggio) * volume.intensitaAlCentro / 100f;
			}
		}
		// Walks backwards so removing a finished shot does not skip the next one. A shot still
		// adds its last value on the frame it ends.
		for (int i = listaOneShot.Count - 1; i >= 0; i--)
		{
			listaOneShot[i].Update();
			valore += listaOneShot[i].GetIntensitaCorrente();
			if (listaOneShot[i].IsTerminato())
				RimuoviOneShot(listaOneShot[i]);
		}
		// Clamped only after summing, so several sources together saturate at 1.
		intensita = Mathf.Clamp01(valore);

		timer += Time.deltaTime;
		// A new intensity only shows when the next target is drawn, so tempoMovimento also delays
		// the response. With 0, a new target is drawn every frame.
		if (timer >= tempoMovimento)
		{
			timer = 0f;
			GeneraPosizioneRandom();
		}
		parametro = tempoMovimento > 0f ? timer / tempoMovimento : 1f;
		// LerpUnclamped lets curve values above 1 overshoot the target.
		Sposta(Vector3.LerpUnclamped(posizioneRandomPrecedente, posizioneRandom, curvaMovimento != null && curvaMovimento.length > 0 ? curvaMovimento.Evaluate(parametro) : parametro));
	}

	private void Sposta(Vector3 scostamento)
	{
		if (isUI)
			rectTransform.anchoredPosition = posizioneLocalIniziale + scostamento;
		else
			transform.localPosition = posizioneLocalIniziale + scostamento;
	}

	public void Attiva()
	{
		attivo = true;
	}

	public void Disattiva()
	{
		attivo = false;
	}

	private void GeneraPosizioneRandom()
	{
		posizioneRandomPrecedente = posizioneRandom;
		// Per-axis scaling; for example, modificatoreIntensita (1,1,0) keeps the shake flat on the
		// z axis.
		posizioneRandom = Vector3.Scale(Random.insideUnitSphere, modificatoreIntensita) * intensita;
	}

	public void CercaVolumi()
	{
		// Replaces the whole list, so hand-registered volumes remain only if this search finds
		// them.
		listaVolumi = new List<VolumeShaker>(FindObjectsOfType<VolumeShaker>(prendiAncheVolumiInattivi));
	}

	public void RegistraVolume(VolumeShaker volume)
	{
		// Stops a volume from being listed and summed twice.
		if (!listaVolumi.Contains(volume))
			listaVolumi.Add(volume);
	}

	public void UnregistraVolume(VolumeShaker volume)
	{
		listaVolumi.Remove(volume);
	}

	private void OneShotInspector()
	{
		OneShot(oneShotTest);
	}

	/// <summary>
	/// Plays a copy, so the same settings can be shot again while an earlier shot still runs.
	/// </summary>
	public void OneShot(OneShotShake oneShot)
	{
		OneShot(oneShot.intensita, oneShot.tempo, oneShot.curva);
	}

	/// <summary>
	/// Defaults give 0.5 over 0.15 s. With no curve, the shot fades linearly from intensita to 0.
	/// </summary>
	public void OneShot([Optional] [DefaultParameterValue(0.5f)] float intensita, [Optional] [DefaultParameterValue(0.15f)] float tempo, [Optional] AnimationCurve curva)
	{
		AggiungiOneShot(new OneShotShake { intensita = intensita, tempo = tempo, curva = curva });
	}

	private void AggiungiOneShot(OneShotShake oneShot)
	{
		listaOneShot.Add(oneShot);
	}

	private void RimuoviOneShot(OneShotShake oneShot)
	{
		listaOneShot.Remove(oneShot);
	}

	private void OnValidate()
	{
	}

	private void Reset()
	{
	}

	/// <summary>
	/// Changed at runtime only through Attiva and Disattiva.
	/// </summary>
	[SerializeField]
	private bool attivo;

	/// <summary>
	/// Written by every active LateUpdate as the clamped sum.
	/// </summary>
	[ReadOnly]
	[RangeStackable(0f, 1f)]
	public float intensita;

	[Header("Intensità movimento")]
	public Vector3 modificatoreIntensita;

	[Tooltip("Quanto tempo impiega per applicare le modifiche all'intensità")]
	public float tempoMovimento;

	[Tooltip("intensità in base al tempo\npuò andare leggero oltre il 1")]
	public AnimationCurve curvaMovimento;

	[LineHorizontalStackable]
	[SerializeField]
	private bool inspector_lineaOrizzontale_18;

	[Tooltip("Se attivo si muoverò indipendentemente dalla lista dei volumi, in base al valore here segnato")]
	[Header("Usa valore costante")]
	public bool usaCostante;

	[EnableIf("usaCostante")]
	[RangeStackable(0f, 1f)]
	public float intensitaCostante;

	[LineHorizontalStackable]
	[SerializeField]
	private bool inspector_lineaOrizzontale_12;

	[Tooltip("Se attivo si muoverò con la spinta indicata nei volumi")]
	[Header("Usa volumi")]
	public bool usaVolumi;

	[Tooltip("ignora volumi disabilitati")]
	[EnableIf("usaVolumi")]
	public bool prendiAncheVolumiInattivi;

	[Tooltip("ricerca in continuo i volumi (anche durante editor)")]
	[EnableIf("usaVolumi")]
	public bool cercaVolumiOnEnable;

	[EnableIf("usaVolumi")]
	[Tooltip("se usi la ricerca continua, hai anche un metodo manuale o un observer che notifica quando ci sono modifiche")]
	public Shaker.TipoRicercaVolumi metodoRicercaVolumi;

	[EnableIf("usaVolumi")]
	[HeaderStackable("{inspector_header_132}", 0f, 0f, 255f, 255f, 255f, 255f)]
	[SerializeField]
	private bool inspector_header_132;

	[SerializeField]
	[EnableIf("usaVolumi")]
	[HeaderStackable("{inspector_header_133}", 0f, 0f, 255f, 255f, 255f, 255f)]
	private bool inspector_header_133;

	[SerializeField]
	[EnableIf("usaVolumi")]
	[HeaderStackable("{inspector_header_134}", 0f, 0f, 255f, 255f, 255f, 255f)]
	private bool inspector_header_134;

	[ButtonInspector("CercaVolumi", "Ricerca volumi", null, 80f, 20f, Sprite = null, SpriteAsColor = true)]
	[SerializeField]
	[EnableIf("usaVolumi")]
	private bool inspector_bottone_46;

	[EnableIf("usaVolumi")]
	[Tooltip("quante volte al secondo aggiornare i volumi (attivo se usi ricerca continua)")]
	public float frequenzaAggiornamentoRicercaVolumi;

	[Reordable("Volumi")]
	[EnableIf("usaVolumi")]
	public List<VolumeShaker> listaVolumi;

	[LineHorizontalStackable]
	[SerializeField]
	private bool inspector_lineaOrizzontale_10;

	[Header("One shot")]
	[ButtonInspector("OneShotInspector", "Test", null, 80f, 20f, Sprite = null, SpriteAsColor = true)]
	[SerializeField]
	private bool inspector_bottone_74;

	[Tooltip("Scuotimento singolo")]
	[SerializeField]
	public OneShotShake oneShotTest;

	/// <summary>
	/// Updated and pruned by LateUpdate. A shot with tempo 0 ends on its first frame.
	/// </summary>
	public List<OneShotShake> listaOneShot;

	private float timerAggiornamentoRicercaVolumi;

	private Vector3 posizioneRandomPrecedente;

	private Vector3 posizioneRandom;

	private float timer;

	private float parametro;

	private bool wasAttivo;

	private Vector3 posizioneLocalIniziale;

	private bool isUI;

	private RectTransform rectTransform;

	/// <summary>
	/// Only Continua changes behaviour here. The other modes depend on CercaVolumi or
	/// Registra/UnregistraVolume being called from elsewhere.
	/// </summary>
	public enum TipoRicercaVolumi
	{
		Manuale,
		Continua,
		Observer
	}
}
