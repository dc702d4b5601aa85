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

	/// <summary>
	/// Sets up the shake detection's low-pass filter (the threshold is kept squared) and hides the
	/// answer.
	/// </summary>
	private void Start()
	{
		this.lowPassFilterFactor = this.accelerometerUpdateInterval / this.lowPassKernelWidthInSeconds;
		this.shakeDetectionThreshold *= this.shakeDetectionThreshold;
		this.lowPassValue = Input.acceleration;
		this.scrittaRisposta.text = "";
		this.ImpostaAlfa(0f);
	}

	/// <summary>
	/// A jolt of the device past the threshold shakes the ball for half a second and fades out the
	/// answer shown; when the shaking stops, a new answer fades in.
	/// </summary>
	private void Update()
	{
		this.acceleration = Input.acceleration;
		this.lowPassValue = Vector3.Lerp(this.lowPassValue, this.acceleration, this.lowPassFilterFactor);
		this.deltaAcceleration = this.acceleration - this.lowPassValue;
		if (this.deltaAcceleration.sqrMagnitude >= this.shakeDetectionThreshold)
		{
			if (!this.isShaking)
			{
				this.suonoCassa.Play();
				this.scrittaTutorial.SetActive(false);
				if (this.rispostaRivelata) base.StartCoroutine(this.CoroutineRispostaOffusca());
			}
			this.isShaking = true;
			this.hasShaked = true;
			this.timerShaking = 0.5f;
		}
		if (this.isShaking)
		{
			this.timerShaking -= Time.deltaTime;
			this.pernoDelPerno.localRotation = Quaternion.Euler(Random.insideUnitSphere * this.potenzaShake);
			if (this.timerShaking <= 0f)
			{
				this.isShaking = false;
				this.pernoDelPerno.localRotation = Quaternion.identity;
			}
		}
		else if (this.hasShaked && !this.isPlaying)
		{
			this.hasShaked = false;
			base.StartCoroutine(this.CoroutineRisposta());
		}
	}

	/// <summary>
	/// Shows a random answer in the device's language, with its sound, fading in at velocitaFadeOut.
	/// </summary>
	public IEnumerator CoroutineRisposta()
	{
		this.isPlaying = true;
		this.scrittaRisposta.text = this.stringheRisposte[Random.Range(0, this.stringheRisposte.Length)].Valore();
		AudioManager.Instance.Play(this.suonoAppari);
		for (float alfa = 0f; alfa < 1f; alfa += Time.deltaTime * this.velocitaFadeOut)
		{
			this.ImpostaAlfa(alfa);
			yield return null;
		}
		this.ImpostaAlfa(1f);
		this.rispostaRivelata = true;
		this.isPlaying = false;
	}

	/// <summary>
	/// Fades the answer shown out at velocitaFadeOut.
	/// </summary>
	public IEnumerator CoroutineRispostaOffusca()
	{
		this.rispostaRivelata = false;
		for (float alfa = 1f; alfa > 0f; alfa -= Time.deltaTime * this.velocitaFadeOut)
		{
			this.ImpostaAlfa(alfa);
			yield return null;
		}
		this.ImpostaAlfa(0f);
	}

	private void ImpostaAlfa(float alfa)
	{
		Color colore = this.spriteRisposta.color;
		colore.a = alfa;
		this.spriteRisposta.color = colore;
		colore = this.scrittaRisposta.color;
		colore.a = alfa;
		this.scrittaRisposta.color = colore;
	}
}
