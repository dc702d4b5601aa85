/*
 * Holds settings for detecting a shake from the accelerometer: a sampling interval, a low-pass
 * kernel width and a detection threshold. It also keeps UnityEvents for a shake and for its end, a
 * wait time, and a timer and flag for the shake in progress.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShakeTrigger : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Public so it can be called from outside; the inspector button on inspector_bottone_21 also
	/// targets it by name.
	/// </summary>
	public void Shake()
	{
	}

	public void FineShake()
	{
	}

	public UnityEvent callbackShake;

	public UnityEvent callbackFineShake;

	public float tempoPrimaDiConsiderareConclusoLoShake;

	private float timerShake;

	private bool hasShaken;

	[Header("Shake settings")]
	public float accelerometerUpdateInterval;

	public float lowPassKernelWidthInSeconds;

	public float shakeDetectionThreshold;

	[ButtonInspector("Shake", "Shake", null, 80f, 20f, Sprite = null, SpriteAsColor = true)]
	[SerializeField]
	private bool inspector_bottone_21;

	private float lowPassFilterFactor;

	private Vector3 deltaAcceleration;

	private Vector3 acceleration;

	private Vector3 lowPassValue;
}
