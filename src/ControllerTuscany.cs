/*
 * Runs a day-and-night scene around a clock: the sun's and moon's local Z offsets, whether the
 * darkness overlay is enabled, and a draggable clock pivot together drive an hour value, the clock
 * hands, the sky and material colours, the star particles and the ambience volumes. The clock's
 * touch handlers only set isSpostandoOra and rotate the pivot, and Update turns the pivot's X
 * angle into hours each frame. An hour past 20 marks the mission done, and an hour between 19 and
 * 20 with the iPod playing reports page progress once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class ControllerTuscany : MonoBehaviour
{
	private void Start()
	{
		this.rotazioneMassimaAngolo = 0.05f;
		this.modificatoreTempoOrologio = 0.95f;
		if (this.isSuonando)
		{
			AudioManager.Instance.AddAudioSourceLoopingNoPause(this.audioIPod);
		}
		this.coloreMateriali.CopyPropertiesToList(this.listaMateriali);
		if (this.buio != null)
		{
			this.buio.enabled = true;
		}
		this.emissioneStelleMassima = 150f;
		if (this.stelle != null)
		{
			// Stars start switched off with a zero rate; Update ramps the rate up and down and
			// toggles the module.
			this.moduloEmissioneStelle = this.stelle.emission;
			this.moduloEmissioneStelle.enabled = false;
			this.moduloEmissioneStelle.rateOverTime = 0f;
		}
		this.randomNuvole = UnityEngine.Random.Range(0.4f, -0.4f);
		// Seconds start from the same formula Update uses, without Update's hour-based extra term.
		this.secondi = this.ore * 3600f + this.rotazioneAccumulata * 240f / this.modificatoreTempoOrologio + (Time.time - this.timerSecondi);
		// With the iPod silent there is a 20 percent chance that the cup and the iPod shrink away
		// over one second.
		if (!this.isSuonando && UnityEngine.Random.Range(0f, 100f) <= 20f)
		{
			this.tazza.DOScale(Vector3.zero, 1f);
			this.iPod.DOScale(Vector3.zero, 1f);
		}
		if (this.isSuonando)
		{
			this.suonoIngranaggio.Play();
		}
	}

	private void Update()
	{
		bool corpoDisallineato = false;
		// A body is out of place when the moon is off zero in daylight or the sun is off zero in
		// the dark; that offset feeds the accumulated rotation below.
		if ((this.luna.localPosition.z != 0f && !this.buio.enabled) || (this.sole.localPosition.z != 0f && this.buio.enabled))
		{
			corpoDisallineato = true;
		}
		// Hours are 24 minus the pivot's X angle times 2 / 30.0416679, so 90 degrees gives about
		// 18.01 and 360 about 0.03. Setting isSpostandoOra keeps this branch running every frame
		// until release or hour 20.
		if ((this.pernoOrologio.localEulerAngles.x != 0f && this.ore < 24f) || this.isSpostandoOra)
		{
			this.ore = 24f - this.pernoOrologio.localEulerAngles.x * 2f / 30.0416679f;
			// At 24 or more the hour wraps to 0 and the pivot is reset to a fixed orientation.
			if (this.ore >= 24f)
			{
				this.ore = 0f;
				this.pernoOrologio.localEulerAngles = new Vector3(0f, 180f, 180f);
			}
			this.isSpostandoOra = true;
		}
		if (corpoDisallineato)
		{
			if (this.buio.enabled)
			{
				// Half of the offset's magnitude is added to the accumulated rotation, plus
				// another 0.1 when the offset is positive.
				this.rotazioneAccumulata += ((this.sole.localPosition.z < 0f) ? (-this.sole.localPosition.z) : this.sole.localPosition.z) / 2f;
				if (this.sole.localPosition.z > 0f)
				{
					this.rotazioneAccumulata += 0.1f;
				}
			}
			else
			{
				this.rotazioneAccumulata += ((this.luna.localPosition.z < 0f) ? (-this.luna.localPosition.z) : this.luna.localPosition.z) / 2f;
				if (this.luna.localPosition.z > 0f)
				{
					this.rotazioneAccumulata += 0.1f;
				}
			}
		}
		// Strictly between 0 and 24 the hour drifts by half the moon's Z minus half the sun's Z.
		// With the iPod playing, that step is divided by a factor that falls from about 1.18 at
		// hour 0 to 1.0 at hour 24, and is about 1.09 at hour 12.
		if (this.ore < 24f && this.ore != 0f)
		{
			this.timerSecondi += Time.deltaTime;
			this.ore += (-(this.sole.localPosition.z / 2f) + this.luna.localPosition.z / 2f) / ((!this.isSuonando) ? 1f : (1.180769f - this.ore / 24f * 0.18076992f));
		}
		// Seconds add hours times 3600, the accumulated rotation times 240 over the clock
		// modifier, the timer term, and an offset of hour/24 times 1750 within (0, 24], otherwise
		// 1750. At hour 12 with no rotation that gives 43200 plus 875 plus the timer term.
		this.secondi = this.ore * 3600f + this.rotazioneAccumulata * 240f / this.modificatoreTempoOrologio + (Time.time - this.timerSecondi) + ((this.ore <= 24f && this.ore > 0f) ? (this.ore / 24f * 1750f) : 1750f);
		// The cloud offset is re-rolled within ±0.4 whenever the moon is ahead of the sun in the
		// dark or behind it in daylight.
		if ((this.buio.enabled && this.luna.localPosition.z > this.sole.localPosition.z && this.sole.localPosition.z != 0f) || (!this.buio.enabled && this.luna.localPosition.z < this.sole.localPosition.z && this.luna.localPosition.z != 0f))
		{
			this.randomNuvole = UnityEngine.Random.Range(0.4f, -0.4f);
		}
		// Past 350 the rotation wraps back by 350, and the clock modifier is re-rolled between
		// 0.85 and 1.15.
		if (this.rotazioneAccumulata > 350f)
		{
			this.rotazioneAccumulata -= 350f;
			this.modificatoreTempoOrologio = UnityEngine.Random.Range(0.85f, 1.15f);
		}
		// The seconds hand turns 6 degrees per second and the minutes factor reduces to 1/60. The
		// hour hand turns 30 degrees per hour, so hour 6 puts it at -180 degrees.
		this.lancettaSecondi.localEulerAngles = new Vector3(0f, 0f, -this.secondi * 360f / 60f);
		this.lancettaMinuti.localEulerAngles = new Vector3(0f, 0f, -this.minuti * 180f / 180f / 60f);
		this.lancettaOre.localEulerAngles = new Vector3(0f, 0f, -this.ore * 720f / 24f);
		// Gear volume eases toward 0.03 per unit of accumulated rotation, and pitch eases toward
		// 0.6 plus that volume at half the rate.
		this.ingranaggioVolumeDesiderato = Mathf.Lerp(this.ingranaggioVolumeDesiderato, this.rotazioneAccumulata * 0.03f, Time.deltaTime * this.velocitaLerpSuonoIngranaggio);
		this.ingranaggioPitchDesiderato = Mathf.Lerp(this.ingranaggioPitchDesiderato, 0.6f + this.ingranaggioVolumeDesiderato, Time.deltaTime * this.velocitaLerpSuonoIngranaggio * 0.5f);
		// Near midnight (23.9 and above, or below 0.2), with the pivot at rest and some gear
		// volume, a random tick clip plays every frame at a volume between 0.5 and 0.7.
		if (this.pernoOrologio.localEulerAngles.x == 0f && this.ingranaggioVolumeDesiderato != 0f && (this.ore >= 23.9f || this.ore < 0.2f))
		{
			AudioManager.Instance.Play(this.suonoTicchettio[UnityEngine.Random.Range(0, this.suonoTicchettio.Length)], volume: UnityEngine.Random.Range(0.7f, 0.5f));
		}
		if (this.suonoIngranaggio != null)
		{
			this.suonoIngranaggio.volume = this.ingranaggioVolumeDesiderato;
			this.suonoIngranaggio.pitch = this.ingranaggioPitchDesiderato;
		}
		// Any hour past 20 ends dragging and marks the mission done.
		if (this.ore > 20f)
		{
			this.isSpostandoOra = false;
			UtilityLevel.Instance().missioniDelGiocoFatte = 1;
		}
		// The star rate eases toward the maximum of 150 in the dark at rate 3.5, and toward 0 in
		// daylight at rate 15.
		this.moduloEmissioneStelle.rateOverTime = Mathf.Lerp(this.moduloEmissioneStelle.rateOverTime.constant, (!this.buio.enabled) ? 0f : this.emissioneStelleMassima, Time.deltaTime * ((!this.buio.enabled) ? 15f : 3.5f));
		// The module is switched off in daylight once the rate is more than 20 below the maximum
		// and on in the dark once the rate is above 20.
		if (!this.buio.enabled && this.moduloEmissioneStelle.rateOverTime.constant < this.emissioneStelleMassima - 20f && this.moduloEmissioneStelle.enabled)
		{
			this.moduloEmissioneStelle.enabled = false;
		}
		if (this.buio.enabled && this.moduloEmissioneStelle.rateOverTime.constant > 20f && !this.moduloEmissioneStelle.enabled)
		{
			this.moduloEmissioneStelle.enabled = true;
		}
		if (this.materialeCielo != null)
		{
			// Both sky gradients are sampled at twice the moon's Z.
			this.materialeCielo.SetColor("_HorizonGradient", this.gradienteCieloBasso.Evaluate(this.luna.localPosition.z * 2f));
			this.materialeCielo.SetColor("_ZenithGradient", this.gradienteCieloAlto.Evaluate(this.luna.localPosition.z * 2f));
		}
		if (this.buio != null)
		{
			// Color.Lerp clamps its factor, so a moon Z of 0.25 gives a colour three quarters of
			// the way to the palette's far end.
			this.buio.color = Color.Lerp(this.coloreMateriali.Evaluate(0f), this.coloreMateriali.Evaluate(1f), 1f - this.luna.localPosition.z);
		}
		if (this.listaMateriali.Length > 0)
		{
			for (int i = 0; i < this.listaMateriali.Length; i++)
			{
				// The blend runs between the palette's ends, the colours Start gave the first and
				// last materials, not the materials' own colours, which this loop overwrites.
				this.listaMateriali[i].color = Color.Lerp(this.coloreMateriali.Evaluate(0f), this.coloreMateriali.Evaluate(1f), 1f - this.luna.localPosition.z);
			}
		}
		if (this.suonoNotte != null && this.suonoGiorno != null)
		{
			// Night volume is twice the moon's Z and day volume is whatever is left: a moon Z of
			// 0.3 gives 0.6 for night and 0.4 for day.
			this.suonoNotte.volume = this.luna.localPosition.z * 2f;
			this.suonoGiorno.volume = 1f - this.suonoNotte.volume;
		}
		// Adding 10000 lifts the page count past the test for 100, so the report is sent only
		// once.
		if (this.ore >= 19f && this.ore <= 20f && this.unitaStatistica.pagineCompletate[1] < 100 && this.isSuonando)
		{
			this.unitaStatistica.pagineCompletate[1] += 10000;
			Statistics.Instance().SetLecturedPageWise(this.unitaStatistica.pagineCompletate[1], this.unitaStatistica.pagineTotali[1], 0f);
		}
	}

	private void Aggiorna()
	{
		this.rotazioneAccumulata = 0f;
	}

	public void OnPressTazza()
	{
		AudioManager.Instance.Play(this.suoniSipping[UnityEngine.Random.Range(0, this.suoniSipping.Length)], volume: 0.6f);
	}

	public void OnPressIPod(Tocco tocco)
	{
		// The click always plays. The scale reacts only while rispostaGiocoCorretta is 0, and then
		// the screen, if the iPod is playing, gets a random light tint with each channel between
		// 0.7 and 1.
		this.audioIPod.PlayOneShot(this.suonoPulsanteIPod, 0.75f);
		if (this.unitaStatistica.rispostaGiocoCorretta == 0)
		{
			this.scalaIPod.SetIsPlaying(true);
			this.scalaIPod.PlayOneShot();
			if (this.isSuonando)
			{
				this.schermoIPod.color = new Color(UnityEngine.Random.Range(0.7f, 1f), UnityEngine.Random.Range(0.7f, 1f), UnityEngine.Random.Range(0.7f, 1f), 1f);
			}
		}
	}

	public void OnReleaseIPod(Tocco tocco)
	{
		this.scalaIPod.SetIsPlaying(false);
	}

	public void OnPressOrologio(Tocco tocco)
	{
		if (this.unitaStatistica.rispostaGiocoCorretta == 0)
		{
			this.isSpostandoOra = true;
		}
	}

	public void OnKeepOrologio(Tocco tocco)
	{
		if (this.unitaStatistica.rispostaGiocoCorretta == 0)
		{
			// Rotates the pivot about X by the vertical drag delta; Update reads the new angle
			// back as hours.
			this.pernoOrologio.Rotate(tocco.deltaPosizioneSchermo.y, 0f, 0f);
		}
	}

	public void OnReleaseOrologio(Tocco tocco)
	{
		this.isSpostandoOra = false;
	}

	[Range(0f, 24f)]
	[Header("Generali")]
	public float oraDelGiorno = 12f;

	public float rotazioneMassimaAngolo = 0.05f;

	public float modificatoreTempoOrologio = 0.95f;

	/// <summary>
	/// Grows while a body is out of place and wraps at 350; it adds to the seconds and sets the
	/// target gear volume.
	/// </summary>
	private float rotazioneAccumulata = 0.2f;

	[Header("Sole e Luna")]
	public Transform sole;

	public Transform luna;

	public AnimationCurve curvaMovimentoSole;

	public Transform posizioneSoleBassoSinistra;

	public Transform posizioneSoleAltoDestra;

	public Gradient gradienteCieloBasso;

	public Gradient gradienteCieloAlto;

	public Material materialeCielo;

	public ParticleSystem stelle;

	public AudioSource suonoNotte;

	public AudioSource suonoGiorno;

	public AnimationCurve curvaSuonoNotte;

	public AnimationCurve curvaSuonoGiorno;

	public float volumeAudioSottofondo;

	public Transform nuvola;

	public Transform nuvolaPiccola;

	public Transform posizionePartenzaNuvola;

	public Transform posizioneArrivoNuvola;

	public AnimationCurve curvaBuio;

	public Image buio;

	public Gradient coloreMateriali;

	public Material[] listaMateriali;

	[Header("Orologio")]
	public Transform orologio;

	public Transform lancettaOre;

	public Transform lancettaMinuti;

	public Transform lancettaSecondi;

	public Transform pernoOrologio;

	public AudioSource suonoIngranaggio;

	public AudioClip[] suonoTicchettio;

	public float velocitaLerpSuonoIngranaggio;

	private float ingranaggioVolumeDesiderato;

	private float ingranaggioPitchDesiderato;

	[Header("iPod")]
	public Transform iPod;

	public bool isSuonando;

	public Scala scalaIPod;

	public SpriteRenderer schermoIPod;

	public AudioSource audioIPod;

	public AudioClip suonoPulsanteIPod;

	[Header("Tazza")]
	public Transform tazza;

	public AudioClip[] suoniSipping;

	private ParticleSystem.EmissionModule moduloEmissioneStelle;

	private float emissioneStelleMassima;

	private float randomNuvole;

	private float timerSecondi;

	private float timerMinuti;

	private Vector3 vettoreAngoloOrologio;

	private Vector3 vettoreAngoloOrologioOld;

	private bool isSpostandoOra;

	/// <summary>
	/// Hour in 0 to 24, read from the pivot angle or drifting with the sun and moon offsets.
	/// </summary>
	private float ore;

	private float minuti;

	private float secondi;

	public UnitaStatistica unitaStatistica = new UnitaStatistica();
}
