/*
 * Runs a vegetable-chopping toy: screen drags push the held vegetable along its local Z axis
 * toward a cutting limit, and each arrival there with the motor on trims the vegetable's X scale
 * by 0.03 and plays a cut effect. The motor transform's Z position, which Spingi sets from how
 * much vegetable is left, is the shared state that Update reads as speed (Z divided by 50) to
 * drive engine volume, particles and vibration. AccendiMotore flips motoreAcceso, so callers clear
 * the flag first to force the motor on. A press past the cut limit swaps between carrot and
 * zucchini, and every second swap counts one finished mission.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ControllerTritaverdure : MonoBehaviour
{
	private void Start()
	{
		this.velocitaAccensioneMotore = 0.01f;
		this.velocitaSpegnimentoMotore = 0.01f;
		this.modificatoreVelocitaMotore = 0f;
		// Engine pitch is rolled once, 0.7 plus or minus up to 0.4, and is applied only when the
		// audio source is enabled.
		float pitchMotore = 0.7f + UnityEngine.Random.Range(0.4f, -0.4f);
		if (this.suonoMotore.enabled)
		{
			this.suonoMotore.pitch = pitchMotore;
		}
		this.sogliaRumore = 0.35f;
		this.accumuloRumore = 0f;
		if (!this.suonoMotore.isPlaying)
		{
			this.suonoMotore.Play();
		}
	}

	public void OnPress()
	{
		// Pressing while the held vegetable matches the current kind and still has some left (X
		// scale above 0.1) only pushes it forward; the swap below runs only when the motor is past
		// the cut limit in that kind's direction.
		if (this.verduraCorrente == ControllerTritaverdure.Verdura.Carota && this.verduraPresa == this.carota && this.carota.localScale.x > 0.1f)
		{
			this.OnRelease();
		}
		else if (this.verduraCorrente == ControllerTritaverdure.Verdura.Zucchina && this.verduraPresa == this.zucchina && this.zucchina.localScale.x > 0.1f)
		{
			this.OnRelease();
		}
		else if ((this.motore.localPosition.z < this.limiteVerduraTritata.localPosition.z && this.verduraCorrente == ControllerTritaverdure.Verdura.Carota) || (this.motore.localPosition.z > this.limiteVerduraTritata.localPosition.z && this.verduraCorrente == ControllerTritaverdure.Verdura.Zucchina))
		{
			// The top speed grows by half again on every swap, so it compounds: a maximum of 1
			// becomes 1.5, then 2.25 on the next swap.
			this.velocitaMotoreMassima *= 1.5f;
			// AccendiMotore toggles this flag, so clearing it first makes sure the call turns the
			// motor on.
			this.motoreAcceso = false;
			this.AccendiMotore();
			// The chopper block is moved out to this object's parent and put at a fixed local
			// pose, and the vegetables' rotations and the motor's start position are reset with
			// it.
			this.bloccoTritaVerdure.transform.SetParent(base.transform.parent);
			this.bloccoTritaVerdure.transform.localPosition = new Vector3(0f, 1.01f, -0.373f);
			this.bloccoTritaVerdure.transform.localRotation = Quaternion.identity;
			this.verduraNonPresa.localRotation = Quaternion.identity;
			this.verduraPresa.localRotation = Quaternion.identity;
			this.motore.localPosition = new Vector3(0f, 0.16f, -0.318f);
			// When the held vegetable is not the current kind, it first loses 0.24 on every axis.
			if (this.verduraCorrente == ControllerTritaverdure.Verdura.Carota && this.verduraPresa == this.zucchina)
			{
				this.zucchina.localScale -= new Vector3(0.24f, 0.24f, 0.24f);
			}
			else if (this.verduraCorrente == ControllerTritaverdure.Verdura.Zucchina && this.verduraPresa == this.carota)
			{
				this.carota.localScale -= new Vector3(0.24f, 0.24f, 0.24f);
			}
			this.scrittaVerdure.DOFade(0f, 0.5f);
			// A held vegetable already off unit scale gets the shorter 0.01 argument; one at unit
			// scale gets 0.1.
			base.StartCoroutine(UtilityLevel.PauseAnimator(this.verduraPresa, (this.verduraPresa.localScale != Vector3.one) ? 0.01f : 0.1f));
			this.verduraPresa.DOScale(0f, 1f);
			this.verduraCorrente = ((this.verduraCorrente != ControllerTritaverdure.Verdura.Carota) ? ControllerTritaverdure.Verdura.Carota : ControllerTritaverdure.Verdura.Zucchina);
			// Only the first swap of each pair removes the tutorial finger and brings a vegetable
			// back: 70 percent of the time it is the one just scaled away, otherwise the other
			// one.
			if (this.verdureTagliate == 0)
			{
				if (this.ditoTutorial != null)
				{
					UnityEngine.Object.Destroy(this.ditoTutorial.gameObject);
				}
				base.StartCoroutine(UtilityLevel.PauseAnimator(this.verduraNonPresa, (this.verduraNonPresa.localScale != Vector3.one) ? 0.01f : 0.1f));
				Transform prossimaVerdura = ((UnityEngine.Random.Range(0f, 100f) < 70f) ? this.verduraPresa : this.verduraNonPresa);
				prossimaVerdura.DOScale(1f, 1f);
			}
			this.verdureTagliate++;
			// Two swaps complete one mission, and the counter then restarts from zero.
			if (this.verdureTagliate == 2)
			{
				this.verdureTagliate = 0;
				UtilityLevel.Instance().missioniDelGiocoFatte++;
			}
		}
	}

	/// <summary>
	/// Gives the held vegetable a fixed forward push, 0.2078 for a carrot and 0.32 for a zucchini,
	/// but only while the motor has some speed and the vegetable is past the start marker or the
	/// cut limit. Spingi then smooths the step with its Lerp.
	/// </summary>
	public void OnRelease()
	{
		if (this.velocitaMotore != 0f && (this.verduraPresa.localPosition.z > this.limiteIniziaTritare.localPosition.z || this.verduraPresa.localPosition.z > this.limiteVerduraTritata.localPosition.z))
		{
			this.Spingi((this.verduraCorrente != ControllerTritaverdure.Verdura.Carota) ? 0.32f : 0.2078f);
		}
	}

	public void OnDrag(Tocco tocco)
	{
		// A drag with the vegetable past the start marker and the speed within 0.6 of the maximum
		// sets a fixed 0.4 boost and forces the motor on.
		if (this.verduraPresa.localPosition.z >= this.limiteIniziaTritare.localPosition.z && this.velocitaMotore >= this.velocitaMotoreMassima - 0.6f)
		{
			this.modificatoreVelocitaMotore = 0.4f;
			this.motoreAcceso = false;
			this.AccendiMotore();
		}
		this.modificatoreSpostamento = ((this.verduraCorrente == ControllerTritaverdure.Verdura.Carota) ? 1f : 1.7f);
		// While the tutorial finger shows, each unit of delta y moves the target by a large 0.3.
		// Otherwise it moves by 0.003 for a carrot and 0.0051 for a zucchini, so a delta y of -10
		// aims a carrot 0.03 further along Z.
		float z = this.verduraPresa.localPosition.z + -tocco.deltaPosizioneSchermo.y * ((this.ditoTutorial != null && this.ditoTutorial.enabled) ? 0.3f : (this.modificatoreSpostamento * 0.003f));
		// Only part of the way to that target is covered each frame, with a Lerp factor of
		// deltaTime times velocitaLerp.
		this.verduraPresa.localPosition = new Vector3(0f, 0f, Mathf.Lerp(this.verduraPresa.localPosition.z, z, Time.deltaTime * this.velocitaLerp));
		if (this.ditoTutorial != null)
		{
			this.ditoTutorial.transform.localPosition = this.verduraPresa.localPosition;
		}
		// A second, smaller push goes through Spingi, which applies the cut-limit checks. It is
		// 0.05 per unit with the tutorial, otherwise a third of the step above (0.001 for a
		// carrot, 0.0017 for a zucchini).
		this.Spingi(-tocco.deltaPosizioneSchermo.y * ((this.ditoTutorial != null && this.ditoTutorial.enabled) ? 0.05f : (this.modificatoreSpostamento * 0.001f)));
	}

	/// <summary>
	/// Flips motoreAcceso. Turning the motor off pauses any running tween. Turning it on replaces
	/// the tween with a LorrariaTween.Valore running from zero to (maximum plus modifier) times 50
	/// over velocitaAccensioneMotore; a maximum of 2 with modifier 0.4 gives 120. The tween's
	/// update callback re-derives velocitaMotore as the motor's Z over 50.
	/// </summary>
	private void AccendiMotore()
	{
		this.motoreAcceso = !this.motoreAcceso;
		if (!this.motoreAcceso)
		{
			if (this.tweenAccensioneMotore != null && this.tweenAccensioneMotore.isPlaying)
			{
				this.tweenAccensioneMotore.Pausa();
			}
		}
		else
		{
			this.tweenAccensioneMotore = LorrariaTween.Valore(base.gameObject, Vector3.zero, new Vector3(0f, 0f, (this.velocitaMotoreMassima + this.modificatoreVelocitaMotore) * 50f), this.velocitaAccensioneMotore).SetOnUpdate(delegate(Vector3 valore)
			{
				this.velocitaMotore = this.motore.localPosition.z / 50f;
			});
		}
	}

	/// <summary>
	/// Pauses any running motor tween and replaces it with a zero-to-zero one over
	/// velocitaSpegnimentoMotore, whose update keeps velocitaMotore equal to the motor's Z over 50.
	/// </summary>
	private void SpegniMotore()
	{
		if (this.tweenAccensioneMotore != null && this.tweenAccensioneMotore.isPlaying)
		{
			this.tweenAccensioneMotore.Pausa();
		}
		this.tweenAccensioneMotore = LorrariaTween.Valore(base.gameObject, Vector3.zero, Vector3.zero, this.velocitaSpegnimentoMotore).SetOnUpdate(delegate(Vector3 valore)
		{
			this.velocitaMotore = this.motore.localPosition.z / 50f;
		});
	}

	private void Spingi(float movimento)
	{
		// Every push that finds the vegetable not fully shrunk, and either short of the cut limit
		// or a zucchini, adds 0.002 to the modifier that AccendiMotore adds to the top speed the
		// next time it starts the motor.
		if (this.verduraPresa.localScale != Vector3.zero && (this.verduraPresa.localPosition.z < this.limiteVerduraTritata.localPosition.z || this.verduraCorrente == ControllerTritaverdure.Verdura.Zucchina))
		{
			this.modificatoreVelocitaMotore += 0.002f;
		}
		Vector3 posizione = this.verduraPresa.localPosition;
		posizione.z += movimento;
		posizione.z = Mathf.Lerp(this.verduraPresa.localPosition.z, posizione.z, Time.deltaTime * this.velocitaLerp);
		this.verduraPresa.localPosition = posizione;
		// Pulling back behind the start marker with the motor on toggles the motor off.
		if (this.verduraPresa.localPosition.z < this.limiteIniziaTritare.localPosition.z && this.motoreAcceso)
		{
			this.AccendiMotore();
		}
		// The Lerp factor is one minus half the X scale, worked out in percent and taken back to
		// a fraction: a whole carrot at scale 1 puts the motor halfway, at 0.037, and it moves on
		// to 0.295 as the carrot is cut down to nothing.
		this.wantedPosition = ((this.verduraCorrente != ControllerTritaverdure.Verdura.Zucchina) ? Mathf.Lerp(-0.221f, 0.295f, (100f - this.verduraPresa.localScale.x / 2f * 100f) / 100f) : Mathf.Lerp(-0.221f, 0.33f, (100f - this.verduraPresa.localScale.x / 2f * 100f) / 100f));
		this.motore.localPosition = new Vector3(0f, 0.23f, this.wantedPosition);
		// Reaching the cut limit clamps Z to it. The cut happens only if the motor was on, and it
		// leaves the motor off, so the OnRelease call below re-enters Spingi without cutting a
		// second time.
		if (this.verduraPresa.localPosition.z >= this.limiteVerduraTritata.localPosition.z)
		{
			this.verduraPresa.localPosition = new Vector3(this.verduraPresa.localPosition.x, this.verduraPresa.localPosition.y, this.limiteVerduraTritata.localPosition.z);
			if (this.motoreAcceso)
			{
				this.AccendiMotore();
				base.StartCoroutine(UtilityLevel.PauseAnimator(this.carota, 0f));
				base.StartCoroutine(UtilityLevel.PauseAnimator(this.zucchina, 0f));
				base.StartCoroutine(UtilityLevel.PauseAnimator(this.verduraPresa, 0f));
				if (this.verduraCorrente == ControllerTritaverdure.Verdura.Carota)
				{
					this.carota.DOScale(new Vector3(0.01f, this.carota.localScale.y, this.carota.localScale.z), 0.5f);
				}
				else
				{
					this.zucchina.DOScale(new Vector3(0.01f, this.zucchina.localScale.y, this.zucchina.localScale.z), 0.5f);
				}
				this.scrittaVerdure.DOFade(100f, 0.5f);
				this.SuonoTaglio();
				this.motoreAcceso = false;
				// Each cut trims 0.03 from X. Once X is 0.03 or less it snaps to 0 and the motor
				// spins down instead of getting another push.
				this.verduraPresa.localScale = new Vector3(this.verduraPresa.localScale.x - 0.03f, this.verduraPresa.localScale.y, this.verduraPresa.localScale.z);
				if (this.verduraPresa.localScale.x <= 0.03f)
				{
					Vector3 localScale = this.verduraPresa.localScale;
					localScale.x = 0f;
					this.verduraPresa.localScale = localScale;
					this.SpegniMotore();
				}
				else
				{
					this.OnRelease();
				}
			}
		}
		else if (this.verduraCorrente == ControllerTritaverdure.Verdura.Carota)
		{
			// Short of the limit, the current kind's field is pointed at the held transform while
			// that field's X scale is above 0.1, and is left as it is once that scale is 0.1 or
			// less.
			this.carota = ((this.carota.localScale.x > 0.1f) ? this.verduraPresa : this.carota);
		}
		else
		{
			this.zucchina = ((this.zucchina.localScale.x > 0.1f) ? this.verduraPresa : this.zucchina);
		}
	}

	public void SuonoTaglio()
	{
		// Bursts six particles from the active system and plays the slice clip at volume 0.6; the
		// same feedback runs on every cut and on every particle trigger.
		this.particellaAttiva.Emit(6);
		AudioManager.Instance.Play(this.suonoSlice, volume: 0.6f);
	}

	private void OnParticleTrigger()
	{
		this.SuonoTaglio();
	}

	private void SetEmissionRate(float emissione)
	{
		// Both systems get the same rate, whichever kind is current.
		ParticleSystem.EmissionModule emissioneCarota = this.particelleCarota.emission;
		emissioneCarota.rateOverTime = emissione;
		ParticleSystem.EmissionModule emissioneZucchina = this.particelleZucchina.emission;
		emissioneZucchina.rateOverTime = emissione;
	}

	private void Update()
	{
		// This test passes whenever the speed is below 0.05. Idle time grows by 0.1 per frame
		// rather than by elapsed time, and the threshold is re-rolled each frame between 0 and 6,
		// so the spin-down fires after a varying number of idle frames.
		if ((!this.motoreAcceso && this.velocitaMotore == 0f) || this.velocitaMotore < 0.05f)
		{
			this.tempoIdling += 0.1f;
		}
		if (this.tempoIdling >= this.sogliaTempoIdling)
		{
			this.SpegniMotore();
			this.tempoIdling = 0f;
		}
		this.sogliaTempoIdling = 3f + UnityEngine.Random.Range(3f, -3f);
		if (!this.motoreAcceso && this.velocitaMotore == 0f && this.scrittaVerdure != null && this.scrittaVerdure.color.a <= 100f)
		{
			this.scrittaVerdure.DOFade(100f, 0.5f);
		}
		// Speed is the motor's Z divided by 50, so for example a Z of 0.037 gives 0.00074.
		this.velocitaMotore = this.motore.localPosition.z / 50f;
		if (this.suonoMotore.enabled)
		{
			// Above speed 0.3 the engine volume eases toward 1 at half of deltaTime until it
			// passes sogliaRumore (0.35 from Start), where it is pinned. Below 0.3 it fades toward
			// 0 six times faster.
			if (this.velocitaMotore > 0.3f)
			{
				if (this.accumuloRumore <= this.sogliaRumore)
				{
					this.accumuloRumore = Mathf.Lerp(this.accumuloRumore, 1f, Time.deltaTime * 0.5f);
				}
				else
				{
					this.accumuloRumore = this.sogliaRumore;
				}
			}
			else
			{
				this.accumuloRumore = Mathf.Lerp(this.accumuloRumore, 0f, Time.deltaTime * 3f);
			}
			this.suonoMotore.volume = this.accumuloRumore;
		}
		// The emission rate is speed/2 times velocitaEmissioneTranciZucchina for either kind, but
		// only at speed 0.3 or more and when particellaAttiva is that kind's system. Otherwise the
		// rate is zeroed, provided the carrot system's emission is enabled.
		if (this.particelleCarota != null && this.particelleZucchina != null)
		{
			if (this.verduraCorrente == ControllerTritaverdure.Verdura.Carota && this.velocitaMotore >= 0.3f && this.particellaAttiva == this.particelleCarota)
			{
				this.SetEmissionRate(this.velocitaMotore / 2f * this.velocitaEmissioneTranciZucchina);
			}
			else if (this.verduraCorrente == ControllerTritaverdure.Verdura.Zucchina && this.velocitaMotore >= 0.3f && this.particellaAttiva == this.particelleZucchina)
			{
				this.SetEmissionRate(this.velocitaMotore / 2f * this.velocitaEmissioneTranciZucchina);
			}
			else if (this.particelleCarota.emission.enabled)
			{
				this.SetEmissionRate(0f);
			}
		}
		// A vibration threshold between 300 and 400 is rolled whenever it is zero. Speed above 0.3
		// adds to the accumulator each frame and a lower speed clears it. Reaching the threshold
		// vibrates and zeroes the threshold, so the next frame rolls a new one.
		if (this.sogliaVibrazione == 0f)
		{
			this.sogliaVibrazione = UnityEngine.Random.Range(300f, 400f);
		}
		if (this.velocitaMotore > 0.3f)
		{
			this.accumuloVibrazione += this.velocitaMotore;
		}
		else
		{
			this.accumuloVibrazione = 0f;
		}
		if (this.accumuloVibrazione >= this.sogliaVibrazione)
		{
			this.sogliaVibrazione = 0f;
			VibrationManager.instance.Vibra(10);
		}
	}

	public ControllerTritaverdure.Verdura verduraCorrente;

	public Transform carota;

	public Transform zucchina;

	/// <summary>
	/// The vegetable transform that every drag, push and cut acts on.
	/// </summary>
	public Transform verduraPresa;

	public Transform verduraNonPresa;

	public float modificatoreSpostamento;

	public float velocitaLerp;

	/// <summary>
	/// Flipped by AccendiMotore; Spingi cuts only while this is true.
	/// </summary>
	public bool motoreAcceso;

	/// <summary>
	/// Extra top speed added when the motor starts. Each push adds 0.002 to it, and a drag near
	/// full speed sets it to 0.4.
	/// </summary>
	public float modificatoreVelocitaMotore;

	public float velocitaMotoreMassima;

	public float velocitaAccensioneMotore;

	public float velocitaSpegnimentoMotore;

	public float sogliaRumore;

	private float accumuloRumore;

	public float sogliaVibrazione;

	private float accumuloVibrazione;

	[SerializeField]
	[SpaceStackable]
	private bool inspector_spaceAttribute_31;

	public float velocitaEmissioneTranciZucchina;

	[ReadOnly]
	public float velocitaMotore;

	[Header("Suoni")]
	public AudioSource suonoMotore;

	public AudioClip suonoSlice;

	public ParticleSystem particelleCarota;

	public ParticleSystem particelleZucchina;

	public ParticleSystem particellaAttiva;

	public Transform motore;

	/// <summary>
	/// Z of the cut limit. The held vegetable is clamped to it, and a press with the motor past it
	/// in the current kind's direction swaps vegetables.
	/// </summary>
	public Transform limiteVerduraTritata;

	/// <summary>
	/// Z of the start marker. Behind it, pushes switch the motor off and drags give no boost.
	/// </summary>
	public Transform limiteIniziaTritare;

	public GameObject bloccoTritaVerdure;

	public Text scrittaVerdure;

	public SpriteRenderer ditoTutorial;

	private Vector3 posizioneTelecameraIniziale;

	private GameObject telecamera;

	/// <summary>
	/// Swaps made toward the current mission; it is 0 or 1 between presses.
	/// </summary>
	private int verdureTagliate;

	private Tween tweenAccensioneMotore;

	/// <summary>
	/// Motor Z that Spingi derives from the held vegetable's remaining X scale.
	/// </summary>
	private float wantedPosition;

	private float tempoIdling;

	private float sogliaTempoIdling;

	public enum Verdura
	{
		Carota,
		Zucchina
	}
}
