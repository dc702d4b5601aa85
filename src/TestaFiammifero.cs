/*
 * A match head that tracks how fast it moves, plays a rubbing sound above a speed threshold and
 * adds that speed to a running total until the total passes sogliaSfregamentoTotale and it lights.
 * FixedUpdate samples positions and smooths the speed, Update uses that speed for the sound, the
 * total and, once lit, the flame size and particle rate; triggers go on to the match.
 */
using UnityEngine;

public class TestaFiammifero : MonoBehaviour
{
	private void Start()
	{
		this.moduloEmissione = this.particelle.emission;
		this.posizioneAttuale = base.transform.position;
		this.oldPosizione = this.posizioneAttuale;
		Vector2 vector = this.randomSfregamento;
		// The total starts at a random share of the threshold: a range of 0.2 to 0.6 and threshold
		// 100 start it between 20 and 60, so less rubbing is needed.
		this.sfregamentoTotale = Random.Range(vector.x * this.sogliaSfregamentoTotale, vector.y * this.sogliaSfregamentoTotale);
	}

	private void FixedUpdate()
	{
		// The step measures movement between the two previous samples, since the positions shift
		// only after it, and is capped at velocitaSfregamentoMassima.
		float distanzaPasso = Mathf.Clamp(Vector3.Distance(this.posizioneAttuale, this.oldPosizione), 0f, this.velocitaSfregamentoMassima);
		// SmoothDamp on vectors along up smooths the scalar speed, with velocita holding the
		// damping state between steps.
		this.velocitaSfregamento = Vector3.SmoothDamp(Vector3.up * this.velocitaSfregamento, Vector3.up * distanzaPasso, ref this.velocita, Time.fixedDeltaTime * this.modificatoreVelocitaSfregamento).y;
		this.oldPosizione = this.posizioneAttuale;
		this.posizioneAttuale = base.transform.position;
	}

	private void Update()
	{
		Vector3 sfregamento = Vector3.up * this.velocitaSfregamento;
		if (this.isIgnited)
		{
			float x = this.velocitaSfregamentoMassima;
			Vector2 vector2 = this.randomSfregamento;
			float max = Random.Range(x + vector2.x, x + vector2.y);
			float computedY = Mathf.Clamp(sfregamento.y, 0f, max);
			Vector3 velocitaScala = new Vector3(0f, computedY, 0f);
			// The flame scale follows the burnt share of the match's substance, kept between 0.75
			// and 3, and moves toward it over about 0.3 seconds.
			float scalaFiamma = Mathf.SmoothDamp(this.particelle.transform.localScale.x, Mathf.Clamp(this.fiammifero.sostanzaBruciata / this.fiammifero.sostanzaMassima, 0.75f, 3f), ref velocitaScala.z, 0.3f, 1f);
			this.particelle.transform.localScale = new Vector3(scalaFiamma, scalaFiamma, scalaFiamma);
			// Particles per second grow with burnt substance, never below 2 nor above
			// particelleMassime.
			this.moduloEmissione.rateOverTime = Mathf.Clamp(this.fiammifero.sostanzaBruciata * this.particelleMassime, 2f, this.particelleMassime);
			return;
		}
		// isSfregando makes Play and Stop run only when the speed crosses sogliaTempoSfregamento,
		// not every frame.
		if (sfregamento.y > this.sogliaTempoSfregamento && !this.isSfregando)
		{
			this.isSfregando = true;
			this.suonoSfregamento.Play();
		}
		else if (sfregamento.y <= this.sogliaTempoSfregamento && this.isSfregando)
		{
			this.isSfregando = false;
			this.suonoSfregamento.Stop();
		}
		if (this.sfregamentoTotale > this.sogliaSfregamentoTotale)
		{
			this.Accendi();
			return;
		}
		// The times 60 scaling makes each frame at 60 frames per second add about the current
		// speed.
		this.sfregamentoTotale += sfregamento.y * Time.deltaTime * 60f;
	}

	public void Accendi()
	{
		this.isIgnited = true;
		this.posizioneAttuale = base.transform.position;
		// If the last step is shorter than modificatoreVelocitaSfregamento, that value is used as
		// the speed instead.
		Vector3 sfregamento = Vector3.up * Mathf.Clamp(Vector3.Distance(this.posizioneAttuale, this.oldPosizione), this.modificatoreVelocitaSfregamento, Mathf.Clamp(Vector3.Distance(this.posizioneAttuale, this.oldPosizione), 0f, this.velocitaSfregamentoMassima));
		// A positive speedSandpapper on the match takes precedence; otherwise the step speed is
		// divided by the upper random factor.
		float computedVelocitaSfregamento = (this.fiammifero.speedSandpapper > 0f) ? this.fiammifero.speedSandpapper : (sfregamento.y / this.randomSfregamento.y);
		this.fiammifero.Accendi(this, computedVelocitaSfregamento);
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (this.fiammifero != null)
		{
			this.fiammifero.OnTriggerEnter(collider);
		}
	}

	public void OnTriggerExit(Collider collider)
	{
		if (this.fiammifero != null)
		{
			this.fiammifero.OnTriggerExit(collider);
		}
	}

	public void Resetta()
	{
		this.particelle.transform.localScale = new Vector3(1f, 1f, 1f);
		this.moduloEmissione.rateOverTime = 2f;
		this.isIgnited = false;
		// Start re-seeds both position samples and draws a fresh random starting total.
		this.Start();
	}

	public ParticleSystem particelle;

	/// <summary>How far the burnt head has been worn away (1: the whole head), read by the match.</summary>
	public float stepEliminazione = 1f;

	public float particelleMassime;

	/// <summary>
	/// Cap on one step's measured distance and on the smoothed speed that follows from it.
	/// </summary>
	public float velocitaSfregamentoMassima = 10f;

	/// <summary>
	/// Speed above which the rubbing sound plays.
	/// </summary>
	public float sogliaTempoSfregamento;

	/// <summary>
	/// Total rubbing needed to light; the random starting total is a share of it.
	/// </summary>
	public float sogliaSfregamentoTotale;

	public float modificatoreVelocitaSfregamento;

	/// <summary>
	/// Lower and upper factors for the random starting total; y also divides the ignition speed.
	/// </summary>
	public Vector2 randomSfregamento;

	public Fiammifero fiammifero;

	public AudioSource suonoSfregamento;

	private ParticleSystem.EmissionModule moduloEmissione;

	[HideInInspector]
	public float velocitaSfregamento;

	private bool isSfregando;

	private Rigidbody myRigid;

	private Vector3 posizioneAttuale;

	private Vector3 oldPosizione;

	private Vector3 velocita;

	private bool isIgnited;

	[ReadOnly]
	[SerializeField]
	private float sfregamentoTotale;
}
