using UnityEngine;

/// <summary>
/// Helpers for the tweens' values.
/// </summary>
public static class UtilityTween
{
	/// <summary>
	/// The angle equivalent to angolo (over the period from minimo to massimo, e.g. 0 to 360) that
	/// is nearest to zero: 350 gives -10, 190 gives -170, 90 stays 90.
	/// </summary>
	public static float AngoloCheMinimizza(float angolo, float minimo, float massimo)
	{
		float periodo = massimo - minimo;
		float equivalente = Mathf.Repeat(angolo - minimo, periodo) + minimo;
		return equivalente > periodo / 2f ? equivalente - periodo : equivalente;
	}
}
