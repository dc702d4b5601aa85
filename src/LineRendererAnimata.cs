/*
 * Component pairing a LineRenderer with a private AnimationCurve and an optional width-curve
 * animation speed, set up in Start and advanced in Update.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Events;

public class LineRendererAnimata : MonoBehaviour
{
	public LineRenderer lineRenderer;

	private AnimationCurve curva;

	public bool animaWidthCurve;

	/// <summary>
	/// NaughtyAttributes greys this field out in the Inspector unless animaWidthCurve is ticked.
	/// </summary>
	[EnableIf("animaWidthCurve")]
	public float velocitaAnimazioneWidthCurve;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Reset()
	{
	}
}
