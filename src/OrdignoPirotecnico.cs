/*
 * Runs one burning piece from lighting to going out, and lets it be thrown inside the play area.
 * Start lights it and plays its particles. Update advances timerVita until Spegni stops the
 * particles and raises OnSpento. GettaVia tweens the piece to a clamped point and raises
 * OnGettatoViaCompletamente when the tween completes. RiprendiAlVolo can cancel that tween while
 * the piece is in flight.
 */
using System;
using UnityEngine;

public class OrdignoPirotecnico : MonoBehaviour
{
	public event Action OnGettatoViaCompletamente;

	public event Action OnSpento;

	/// <summary>
	/// Candles and sparkler wands burn down their mesh; the pinwheel does not.
	/// </summary>
	private bool IsDaAccorciare()
	{
		return this.meshDaAccorciare != null && this.tipoOrdigno != OrdignoPirotecnico.TipoOrdigno.GirandolaInfuocata;
	}

	/// <summary>
	/// Lit from the start, with its sparks.
	/// </summary>
	private void Start()
	{
		this.acceso = true;
		// The timer is reset here, so any value set in the inspector is dropped and the lifetime
		// counts from the first frame.
		this.timerVita = 0f;
		foreach (OrdignoPirotecnico.GruppoParticelle gruppo in this.gruppiParticelle)
		{
			gruppo.Play();
		}
	}

	public void Inizializza(OrdignoPirotecnico.TipoOrdigno tipoOrdigno)
	{
		// IsDaAccorciare reads the type every frame, so setting GirandolaInfuocata later stops the
		// shortening from then on.
		this.tipoOrdigno = tipoOrdigno;
	}

	/// <summary>
	/// While lit it burns through its life, its mesh shortening from estremiMeshDaAccorciare.x to
	/// .y; at durataVitaMassima it goes out.
	/// </summary>
	private void Update()
	{
		if (!this.acceso)
		{
			return;
		}
		this.timerVita += Time.deltaTime;
		if (this.IsDaAccorciare())
		{
			// Lerp clamps its fraction to 0..1. For example, x 1, y 0.2, durataVitaMassima 10 and
			// timerVita 5 give a length of 0.6.
			this.SetLunghezza(Mathf.Lerp(this.estremiMeshDaAccorciare.x, this.estremiMeshDaAccorciare.y, this.timerVita / this.durataVitaMassima));
		}
		if (this.timerVita >= this.durataVitaMassima)
		{
			// Spegni clears acceso, so the early return above keeps this from running twice.
			this.Spegni();
		}
	}

	private void SetLunghezza(float lunghezza)
	{
		this.meshDaAccorciare.localScale = new Vector3(this.meshDaAccorciare.localScale.x, lunghezza, this.meshDaAccorciare.localScale.z);
	}

	private void Spegni()
	{
		this.acceso = false;
		foreach (OrdignoPirotecnico.GruppoParticelle gruppo in this.gruppiParticelle)
		{
			gruppo.Stop();
		}
		// The event is read once into a local, so the null check and the call see the same
		// handlers.
		Action onSpento = this.OnSpento;
		if (onSpento != null)
		{
			onSpento();
		}
	}

	/// <summary>
	/// What is left of it is burnt: the mesh at its shortest and the glow off.
	/// </summary>
	public void BruciaTutto()
	{
		// Neither acceso nor the particles change here, so a piece that is still lit keeps
		// counting and sparking.
		if (this.IsDaAccorciare())
		{
			this.SetLunghezza(this.estremiMeshDaAccorciare.y);
		}
		foreach (GameObject alone in this.aloneLuce)
		{
			alone.SetActive(false);
		}
	}

	public void GettaVia(Vector3 direzioneMovimento)
	{
		this.isGettandoVia = true;
		Vector3 metaArea = this.areaDiGioco.dimensione / 2f;
		// The target is localPosition plus the direction, clamped on each axis to the box. With
		// posizione zero and dimensione (10,4,10), localPosition (4,0,0) plus (3,3,0) gives
		// (7,3,0), which is clamped to (5,2,0).
		Vector3 arrivo = Vector3.Max(this.areaDiGioco.posizione - metaArea, Vector3.Min(this.areaDiGioco.posizione + metaArea, base.transform.localPosition + direzioneMovimento));
		// The tween lasts until the curve's last key time, so the curve needs at least one key.
		this.tweenGettatoVia = LorrariaTween.Muovi(base.gameObject, arrivo, this.curvaTraiettoriaGettato[this.curvaTraiettoriaGettato.length - 1].time).SetCurvaAnimazione(this.curvaTraiettoriaGettato).SetOnComplete(delegate
		{
			this.isGettandoVia = false;
			Action onGettatoViaCompletamente = this.OnGettatoViaCompletamente;
			if (onGettatoViaCompletamente != null)
			{
				onGettatoViaCompletamente();
			}
		});
	}

	public void RiprendiAlVolo()
	{
		// Outside a throw there is no tween to cancel, so nothing happens.
		if (!this.isGettandoVia)
		{
			return;
		}
		LorrariaTween.Cancella(this.tweenGettatoVia);
		this.isGettandoVia = false;
	}

	[ReadOnly]
	public OrdignoPirotecnico.TipoOrdigno tipoOrdigno;

	public float velocitaPinwheel;

	public float tempoPinwheel;

	public float durataVitaMassima;

	[ReadOnly]
	public float timerVita;

	public AnimationCurve curvaTraiettoriaGettato;

	public Transform meshDaAccorciare;

	public Vector2 estremiMeshDaAccorciare;

	public Rigidbody myRigidbody;

	public Transform rotazioneMassimaDestra;

	public Transform rotazioneMassimaSinistra;

	public Box areaDiGioco;

	public SuonoCollisione scriptSuonoCollisione;

	public CopiaAttributi scriptSeguiFumo;

	public Rotazione scriptRotazione;

	public OrdignoPirotecnico.GruppoParticelle[] gruppiParticelle;

	public AudioClip[] clipAudio;

	public AudioClip[] clipCollisione;

	public GameObject[] listaOrdigni;

	public Transform[] anchorFumo;

	public GameObject[] aloneLuce;

	[HideInInspector]
	public bool isGettandoVia;

	private Tween tweenGettatoVia;

	private Tween tweenRotazione;

	public bool acceso;

	[Serializable]
	public class GruppoParticelle
	{
		public void Play()
		{
			foreach (ParticleSystem particella in this.particelle)
			{
				particella.Play();
			}
		}

		public void Stop()
		{
			foreach (ParticleSystem particella in this.particelle)
			{
				particella.Stop();
			}
		}

		public ParticleSystem[] particelle;
	}

	public enum TipoOrdigno
	{
		CandelaScintillante,
		BacchettaScintillante,
		GirandolaInfuocata

	}
}
