using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Start returns IEnumerator, so Unity runs it as a coroutine and it can wait across frames before
/// the wheel is ready.
/// </summary>
public class ControllerColorWheel : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield break;
	}

	public void AsssegnaGhiera(Transform transform)
	{
	}

	public void OnPressGhiera(Tocco tocco)
	{
	}

	public void OnKeepSfondo(Tocco tocco)
	{
	}

	public void OnRelease(Tocco tocco)
	{
	}

	public float Angolo(Vector3 posizioneTocco)
	{
		float result = 0f;
		return result;
	}

	public void ControllaSeFinito()
	{
	}

	public void PremiBottoneProssimoSchema()
	{
	}

	private IEnumerator PremiBottoneProssimoSchemaCoroutine()
	{
		yield break;
	}

	/// <summary>
	/// Callers that omit the argument get suona true; pass false to reshuffle without the shuffle
	/// sound.
	/// </summary>
	public void Mischia(bool suona = true)
	{
	}

	public float sogliaStep;

	public float numeroSpicchi;

	public Transform centro;

	public Transform ghiera;

	public ParticleSystem particelleVittoria;

	public Transizione bottoneProssimoSchema;

	public Touchable touchable;

	public AudioClip suonoVittoria;

	public AudioClip suonoMischia;

	public Material materiale;

	public Transform[] listaGhiere;

	public AudioClip[] suoniGhiera;

	/// <summary>
	/// These three values are serialized but marked ReadOnly, so they appear in the Inspector for
	/// inspection and should not be edited there.
	/// </summary>
	[SerializeField]
	[ReadOnly]
	private float sommaAngolo;

	[ReadOnly]
	[SerializeField]
	private float step;

	[SerializeField]
	[ReadOnly]
	private float angoloAttuale;

	private bool premuto;

	private float angoloOld;

	public Vector3 posizioneToccoIniziale;

	private bool canTap;

	private float distanzaColori;

	/// <summary>
	/// Serialized inspector toggle marked EnableInPlayMode and ButtonInspector, so it only takes
	/// effect while the game is running.
	/// </summary>
	[EnableInPlayMode]
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_28;
}
