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
		// Each ring turns in steps of one slice.
		distanzaColori = 360f / numeroSpicchi;
		yield return null;
		Mischia(false);
		canTap = true;
	}

	public void AsssegnaGhiera(Transform transform)
	{
		ghiera = transform;
	}

	/// <summary>
	/// Takes the ring under the finger; the drag turns it around the centre.
	/// </summary>
	public void OnPressGhiera(Tocco tocco)
	{
		if (!canTap)
			return;
		AsssegnaGhiera(tocco.touchable.transform);
		premuto = true;
		posizioneToccoIniziale = tocco.posizioneMondo;
		angoloOld = Angolo(tocco.posizioneMondo);
		sommaAngolo = 0f;
	}

	/// <summary>
	/// Turns the ring taken by the angle the finger swept around the centre since the last frame;
	/// every sogliaStep degrees swept clicks.
	/// </summary>
	public void OnKeepSfondo(Tocco tocco)
	{
		if (!premuto)
			return;
		angoloAttuale = Angolo(tocco.posizioneMondo);
		float delta = Mathf.DeltaAngle(angoloOld, angoloAttuale);
		angoloOld = angoloAttuale;
		ghiera.Rotate(0f, 0f, delta);
		sommaAngolo += delta;
		step += Mathf.Abs(delta);
		if (step >= sogliaStep)
		{
			step = 0f;
			AudioManager.Instance.Play(suoniGhiera);
		}
	}

	/// <summary>
	/// Lets the ring go on the nearest slice, then checks the scheme.
	/// </summary>
	public void OnRelease(Tocco tocco)
	{
		if (!premuto)
			return;
		premuto = false;
		Vector3 angoli = ghiera.localEulerAngles;
		angoli.z = Mathf.Round(angoli.z / distanzaColori) * distanzaColori;
		ghiera.localEulerAngles = angoli;
		ControllaSeFinito();
	}

	/// <summary>
	/// The angle, in degrees, of a world point around the centre, in the centre's plane.
	/// </summary>
	public float Angolo(Vector3 posizioneTocco)
	{
		Vector3 locale = centro.InverseTransformPoint(posizioneTocco);
		float result = Mathf.Atan2(locale.y, locale.x) * Mathf.Rad2Deg;
		return result;
	}

	/// <summary>
	/// The scheme is solved when every ring is back at its starting turn: particles, sound, and the
	/// next-scheme button shows.
	/// </summary>
	public void ControllaSeFinito()
	{
		foreach (Transform g in listaGhiere)
			if (Mathf.Abs(Mathf.DeltaAngle(g.localEulerAngles.z, 0f)) > 1f)
				return;
		canTap = false;
		touchable.enabled = false;
		particelleVittoria.Play();
		AudioManager.Instance.Play(suonoVittoria);
		bottoneProssimoSchema.Appari();
	}

	public void PremiBottoneProssimoSchema()
	{
		StartCoroutine(PremiBottoneProssimoSchemaCoroutine());
	}

	private IEnumerator PremiBottoneProssimoSchemaCoroutine()
	{
		bottoneProssimoSchema.Scompari();
		yield return new WaitForSeconds(bottoneProssimoSchema.animazioneUscita.TempoAnimazioneTotale());
		Mischia();
		touchable.enabled = true;
		canTap = true;
	}

	/// <summary>
	/// Callers that omit the argument get suona true; pass false to reshuffle without the shuffle
	/// sound. Every ring goes to a random slice, and at least one away from its solved turn.
	/// </summary>
	public void Mischia(bool suona = true)
	{
		bool risolto = true;
		for (int i = 0; i < listaGhiere.Length; i++)
		{
			// The last ring is never left solved when all the others are.
			int spicchio = Random.Range(i == listaGhiere.Length - 1 && risolto ? 1 : 0, (int)numeroSpicchi);
			risolto &= spicchio == 0;
			listaGhiere[i].localEulerAngles = new Vector3(0f, 0f, spicchio * distanzaColori);
		}
		if (suona)
			AudioManager.Instance.Play(suonoMischia);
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
