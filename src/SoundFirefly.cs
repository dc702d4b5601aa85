using Il2CppDummyDll;
using UnityEngine;
using System.Collections;

[Token(Token = "0x2000390")]
public class SoundFirefly : MonoBehaviour
{
	[Token(Token = "0x4001EF7")] [FieldOffset(Offset = "0x18")] public ParticleSystem particelle;
	[Token(Token = "0x4001EF8")] [FieldOffset(Offset = "0x20")] public ParticleSystem particelle_1;
	[Token(Token = "0x4001EF9")] [FieldOffset(Offset = "0x28")] public ParticleSystem particelle_2;
	/// <summary>
	/// Cell in the controller's fireflies grid. Inizializza receives it as separate x and y ints.
	/// </summary>
	[Token(Token = "0x4001EFA")] [FieldOffset(Offset = "0x30")] public Vector2Int posizione;
	[Token(Token = "0x4001EFB")] [FieldOffset(Offset = "0x38")] public GameObject cerchio;
	[Token(Token = "0x4001EFC")] [FieldOffset(Offset = "0x40")] private SoundFirefliesController controller;
	/// <summary>
	/// ParticleSystem.MainModule is a struct that forwards to its particle system. Cache it once,
	/// then write through it to change that system's settings.
	/// </summary>
	[Token(Token = "0x4001EFD")] [FieldOffset(Offset = "0x48")] private ParticleSystem.MainModule mainParticelleUno;
	[Token(Token = "0x4001EFE")] [FieldOffset(Offset = "0x50")] private ParticleSystem.MainModule mainParticelleDue;
	[Token(Token = "0x4001EFF")] [FieldOffset(Offset = "0x58")] private bool isSuonandoDirettamente;

	[Token(Token = "0x6001786")]
	[Address(RVA = "0x8B86B4", Offset = "0x8B86B4", VA = "0x8B86B4")]
	public void PrendiReferences()
	{
		mainParticelleUno = particelle_1.main;
		mainParticelleDue = particelle_2.main;
	}

	[Token(Token = "0x6001787")]
	[Address(RVA = "0x8B8700", Offset = "0x8B8700", VA = "0x8B8700")]
	public void Colora(Color colore)
	{
		mainParticelleUno.startColor = colore;
		mainParticelleDue.startColor = colore;
	}

	/// <summary>
	/// Receives its owning controller and its grid coordinates. The private controller field has no
	/// other setter here, so this must run before anything that uses the controller.
	/// </summary>
	[Token(Token = "0x6001788")]
	[Address(RVA = "0x8B87F8", Offset = "0x8B87F8", VA = "0x8B87F8")]
	public void Inizializza(SoundFirefliesController controller, int posizioneX, int posizioneY)
	{
		this.controller = controller;
		posizione = new Vector2Int(posizioneX, posizioneY);
		PrendiReferences();
	}

	/// <summary>
	/// Touch-enter handler that receives a Tocco.
	/// </summary>
	[Token(Token = "0x6001789")]
	[Address(RVA = "0x8B9538", Offset = "0x8B9538", VA = "0x8B9538")]
	public void OnEnter(Tocco tocco)
	{
		controller.Toccato(this);
	}

	/// <summary>
	/// Public IEnumerator, so a caller has to start it with StartCoroutine for it to run.
	/// </summary>
	[Token(Token = "0x600178A")]
	[Address(RVA = "0x8B9590", Offset = "0x8B9590", VA = "0x8B9590")]
	public IEnumerator EsplodiDirettamente()
	{
		// The touched firefly bursts, then the burst spreads ring by ring to the grid's edges.
		isSuonandoDirettamente = true;
		cerchio.SetActive(true);
		particelle.Play();
		SoundFirefly[] anello;
		for (int i = 1; (anello = controller.PrendiCerchio(this, i)).Length > 0; i++)
		{
			yield return new WaitForSeconds(controller.tempoTraNote);
			anello.EsplodiCatena(i);
		}
		cerchio.SetActive(false);
		isSuonandoDirettamente = false;
	}

	/// <summary>
	/// Same name and int argument as the array extension EsplodiCatena(cerchio).
	/// </summary>
	[Token(Token = "0x600178B")]
	[Address(RVA = "0x8B95FC", Offset = "0x8B95FC", VA = "0x8B95FC")]
	/// <summary>
	/// Reached by a burst cerchio rings away: glows, fewer sparks the farther the ring.
	/// </summary>
	public void EsplodiCatena(int cerchio)
	{
		if (isSuonandoDirettamente) return;
		particelle_1.Emit(Mathf.Max(1, 10 / cerchio));
		particelle_2.Play();
	}
}
