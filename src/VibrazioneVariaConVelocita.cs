/*
 * Drives device vibration from how far the target moved since the previous frame. Each active
 * frame, Update accumulates time while moving and fires a pulse of millisecondiDiPausa
 * milliseconds once that time is reached; outside the editor it also maps the frame's distance
 * onto a vibration value sent to VibrationManager.instance.
 */
using UnityEngine;

public class VibrazioneVariaConVelocita : MonoBehaviour
{
	public bool attivo;

	[Header("Vibrazione cellulare")]
	[Range(0, 255), Tooltip("Il valore compreso tra 0 e 255 per la vibrazione minima in caso di fermo (piu' valore e' piccolo meno e' forte la vibrazione)")]
	public float vibrazioneMinima;
	[Range(0, 255), Tooltip("Il valore compreso tra 0 e 255 per la vibrazione in caso di movimento massimo (piu' valore e' piccolo meno e' forte la vibrazione)")]
	public float vibrazioneMassima;
	[Tooltip("Tempo in millisecondi per la vibrazione di pause")]
	public float millisecondiDiPausa;
	[Tooltip("Velocita' della transizione")]
	public float velocitaLerp;
	[Tooltip("Delta di posizione per vibrazione massima")]
	public float deltaPosizionePerVariazioneMassima;

	[Header("Impostazioni")]
	public Transform target;

	// Private
	Vector3 oldPosizione;
	Vector3 posizione;
	float deltaTime;
	bool fermo;
	VibrationManager controllerVibrazione;

	void Start()
	{
		posizione = target.position;
		oldPosizione = target.position;
	}

	void Update()
	{
		if (!attivo)
		{
			return;
		}

		posizione = target.position;

		float distanza = Vector3.Distance(oldPosizione, posizione);

		if (Mathf.Approximately(distanza, 0))
		{
			fermo = true;
			deltaTime = 0;
			distanza = 0;
		}
		else
		{
			fermo = false;
			deltaTime += Time.deltaTime;
		}

		// Milliseconds become seconds: with 200 a pulse fires after 0.2 s of uninterrupted
		// movement.
		if (deltaTime >= (millisecondiDiPausa / 1000))
		{
			deltaTime = 0;
			if (SystemInfo.supportsVibration)
			{
				VibrationManager.instance.Vibra((long)millisecondiDiPausa);
			}
		}

		if (Application.isEditor)
		{
			return;
		}

		float maper;

		if (fermo)
		{
			// distanza was zeroed above, so this yields 0.
			maper = Mathf.Lerp(distanza, 0, velocitaLerp);
		}
		else
		{
			// Linear map without clamping: min 50, max 250, delta 0.1, distance 0.05 gives 150.
			maper = vibrazioneMinima + distanza * (vibrazioneMassima - vibrazioneMinima) / deltaPosizionePerVariazioneMassima;
		}

		// Reached only outside the editor.
		oldPosizione = posizione;

		if (!SystemInfo.supportsVibration)
		{
			return;
		}
		VibrationManager.instance.Vibra((long)maper);
	}

	void Reset()
	{
		target = transform;
	}

	void OnValidate()
	{
		target = target ?? transform;
	}
}
