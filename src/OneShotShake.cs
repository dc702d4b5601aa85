using System;
using UnityEngine;

/// <summary>
/// Serializable so that one-shots can be edited inline in the inspector lists and in oneShotTest.
/// </summary>
[Serializable]
public class OneShotShake
{
	public void Update()
	{
	}

	public float GetIntensitaCorrente()
	{
		return 0f;
	}

	public float GetLifeTime()
	{
		return 0f;
	}

	public bool IsTerminato()
	{
		return false;
	}

	public float intensita;

	public float tempo;

	public AnimationCurve curva;

	private float intensitaCorrente;

	private float timerLifeTime;

	private bool terminato;
}
