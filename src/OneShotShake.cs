using System;
using UnityEngine;

/// <summary>
/// Serializable so that one-shots can be edited inline in the inspector lists and in oneShotTest.
/// </summary>
[Serializable]
public class OneShotShake
{
	/// <summary>
	/// Advances the shot by one frame: its intensity follows curva over tempo (fading out linearly
	/// without a curve) and it ends once tempo has passed.
	/// </summary>
	public void Update()
	{
		timerLifeTime += Time.deltaTime;
		float progresso = tempo > 0f ? Mathf.Clamp01(timerLifeTime / tempo) : 1f;
		intensitaCorrente = intensita * (curva != null && curva.length > 0 ? curva.Evaluate(progresso) : 1f - progresso);
		terminato = timerLifeTime >= tempo;
	}

	public float GetIntensitaCorrente()
	{
		return intensitaCorrente;
	}

	public float GetLifeTime()
	{
		return timerLifeTime;
	}

	public bool IsTerminato()
	{
		return terminato;
	}

	public float intensita;

	public float tempo;

	public AnimationCurve curva;

	private float intensitaCorrente;

	private float timerLifeTime;

	private bool terminato;
}
