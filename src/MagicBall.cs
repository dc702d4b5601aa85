using System.Collections;
using UnityEngine;

public class MagicBall : MonoBehaviour
{
	/// <summary>
	/// TextArea only changes Inspector editing to a multi-line box; the answer strings themselves
	/// are entered in the Inspector.
	/// </summary>
	[TextArea]
	public string[] risposte;

	public StringaTradotta[] stringheRisposte;

	public TextMesh scrittaRisposta;

	public AudioSource suonoCassa;

	public Transform telecamera;

	public bool hasShaked;

	public bool isShaking;

	private float timerShaking;

	public float potenzaShake;

	public AudioClip suonoAppari;

	public GameObject scrittaTutorial;

	public Transform pernoDelPerno;

	public bool rispostaRivelata;

	public bool isPlaying;

	public float velocitaFadeOut;

	public SpriteRenderer spriteRisposta;

	/// <summary>
	/// These three shake settings have no defaults in code, so each instance takes its values from
	/// the Inspector.
	/// </summary>
	public float accelerometerUpdateInterval;

	public float lowPassKernelWidthInSeconds;

	public float shakeDetectionThreshold;

	/// <summary>
	/// This factor and the three vectors below are private runtime state and are not serialized.
	/// </summary>
	private float lowPassFilterFactor;

	private Vector3 deltaAcceleration;

	private Vector3 acceleration;

	private Vector3 lowPassValue;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public IEnumerator CoroutineRisposta()
	{
		return null;
	}

	public IEnumerator CoroutineRispostaOffusca()
	{
		return null;
	}
}
