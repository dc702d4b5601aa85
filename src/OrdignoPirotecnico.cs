using Il2CppDummyDll;
using System;
using UnityEngine;

[Token(Token = "0x2000318")]
public class OrdignoPirotecnico : MonoBehaviour
{
	/// <summary>
	/// Raised when a throw has fully finished, after isGettandoVia was set.
	/// </summary>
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
		this.timerVita = 0f;
		foreach (OrdignoPirotecnico.GruppoParticelle gruppo in this.gruppiParticelle)
		{
			gruppo.Play();
		}
	}

	/// <summary>
	/// Call before use: sets tipoOrdigno, which the Inspector shows read-only.
	/// </summary>
	public void Inizializza(OrdignoPirotecnico.TipoOrdigno tipoOrdigno)
	{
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
			this.SetLunghezza(Mathf.Lerp(this.estremiMeshDaAccorciare.x, this.estremiMeshDaAccorciare.y, this.timerVita / this.durataVitaMassima));
		}
		if (this.timerVita >= this.durataVitaMassima)
		{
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
		if (this.IsDaAccorciare())
		{
			this.SetLunghezza(this.estremiMeshDaAccorciare.y);
		}
		foreach (GameObject alone in this.aloneLuce)
		{
			alone.SetActive(false);
		}
	}

	/// <summary>
	/// Starts a throw along direzioneMovimento, shaped by curvaTraiettoriaGettato and bounded by
	/// areaDiGioco.
	/// </summary>
	public void GettaVia(Vector3 direzioneMovimento)
	{
		this.isGettandoVia = true;
		Vector3 metaArea = this.areaDiGioco.dimensione / 2f;
		Vector3 arrivo = Vector3.Max(this.areaDiGioco.posizione - metaArea, Vector3.Min(this.areaDiGioco.posizione + metaArea, base.transform.localPosition + direzioneMovimento));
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

	/// <summary>
	/// Catches the firework mid-throw; it is meaningful only while isGettandoVia is true.
	/// </summary>
	public void RiprendiAlVolo()
	{
		if (!this.isGettandoVia)
		{
			return;
		}
		LorrariaTween.Cancella(this.tweenGettatoVia);
		this.isGettandoVia = false;
	}

	[Token(Token = "0x4001B07")]
	[FieldOffset(Offset = "0x28")]
	[ReadOnly]
	public OrdignoPirotecnico.TipoOrdigno tipoOrdigno;

	[Token(Token = "0x4001B08")]
	[FieldOffset(Offset = "0x2C")]
	public float velocitaPinwheel;

	[Token(Token = "0x4001B09")]
	[FieldOffset(Offset = "0x30")]
	public float tempoPinwheel;

	[Token(Token = "0x4001B0A")]
	[FieldOffset(Offset = "0x34")]
	public float durataVitaMassima;

	/// <summary>
	/// Elapsed lifetime, compared with durataVitaMassima; Inspector shows it but does not edit it.
	/// </summary>
	[Token(Token = "0x4001B0B")]
	[FieldOffset(Offset = "0x38")]
	[ReadOnly]
	public float timerVita;

	[Token(Token = "0x4001B0C")]
	[FieldOffset(Offset = "0x40")]
	public AnimationCurve curvaTraiettoriaGettato;

	[Token(Token = "0x4001B0D")]
	[FieldOffset(Offset = "0x48")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x5C2B5C", Offset = "0x5C2B5C")]
	public Transform meshDaAccorciare;

	[Token(Token = "0x4001B0E")]
	[FieldOffset(Offset = "0x50")]
	[Attribute(Name = "EnableIf", RVA = "0x5C2B94", Offset = "0x5C2B94")]
	public Vector2 estremiMeshDaAccorciare;

	[Token(Token = "0x4001B0F")]
	[FieldOffset(Offset = "0x58")]
	public Rigidbody myRigidbody;

	[Token(Token = "0x4001B10")]
	[FieldOffset(Offset = "0x60")]
	public Transform rotazioneMassimaDestra;

	[Token(Token = "0x4001B11")]
	[FieldOffset(Offset = "0x68")]
	public Transform rotazioneMassimaSinistra;

	[Token(Token = "0x4001B12")]
	[FieldOffset(Offset = "0x70")]
	public Box areaDiGioco;

	[Token(Token = "0x4001B13")]
	[FieldOffset(Offset = "0x78")]
	public SuonoCollisione scriptSuonoCollisione;

	[Token(Token = "0x4001B14")]
	[FieldOffset(Offset = "0x80")]
	public CopiaAttributi scriptSeguiFumo;

	[Token(Token = "0x4001B15")]
	[FieldOffset(Offset = "0x88")]
	public Rotazione scriptRotazione;

	[Token(Token = "0x4001B16")]
	[FieldOffset(Offset = "0x90")]
	public OrdignoPirotecnico.GruppoParticelle[] gruppiParticelle;

	[Token(Token = "0x4001B17")]
	[FieldOffset(Offset = "0x98")]
	public AudioClip[] clipAudio;

	[Token(Token = "0x4001B18")]
	[FieldOffset(Offset = "0xA0")]
	public AudioClip[] clipCollisione;

	[Token(Token = "0x4001B19")]
	[FieldOffset(Offset = "0xA8")]
	public GameObject[] listaOrdigni;

	[Token(Token = "0x4001B1A")]
	[FieldOffset(Offset = "0xB0")]
	public Transform[] anchorFumo;

	[Token(Token = "0x4001B1B")]
	[FieldOffset(Offset = "0xB8")]
	public GameObject[] aloneLuce;

	[Token(Token = "0x4001B1C")]
	[FieldOffset(Offset = "0xC0")]
	[HideInInspector]
	public bool isGettandoVia;

	[Token(Token = "0x4001B1D")]
	[FieldOffset(Offset = "0xC8")]
	private Tween tweenGettatoVia;

	[Token(Token = "0x4001B1E")]
	[FieldOffset(Offset = "0xD0")]
	private Tween tweenRotazione;

	[Token(Token = "0x4001B1F")]
	[FieldOffset(Offset = "0xD8")]
	public bool acceso;

	[Token(Token = "0x200031A")]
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

		[Token(Token = "0x4001B24")]
		[FieldOffset(Offset = "0x10")]
		public ParticleSystem[] particelle;
	}

	[Token(Token = "0x2000319")]
	public enum TipoOrdigno
	{
		[Token(Token = "0x4001B21")]
		CandelaScintillante,
		[Token(Token = "0x4001B22")]
		BacchettaScintillante,
		[Token(Token = "0x4001B23")]
		GirandolaInfuocata

	}
}
