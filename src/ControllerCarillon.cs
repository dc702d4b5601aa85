using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// OnPress, OnRelease and Suona are public so other components or input handlers can call them.
/// </summary>
public class ControllerCarillon : MonoBehaviour
{
	private void Start()
	{
		melodia = melodie[indiceMelodia];
		alfaLuceIniziale = luce.color.a;
		ChiudiCoperchio();
	}

	private void ApriCoperchio()
	{
		coperchio.SetActive(false);
	}

	private void ChiudiCoperchio()
	{
		coperchio.SetActive(true);
	}

	/// <summary>
	/// Taking the crank opens the lid; the melody plays while the lid is open and the crank turns.
	/// </summary>
	public void OnPress()
	{
		ApriCoperchio();
	}

	public void OnRelease()
	{
		ChiudiCoperchio();
	}

	/// <summary>
	/// The crank's turn this frame, up to deltaAngoloMassimo, gives the speed (0 to 1), eased into
	/// velocitaSmooth; the beat advances with it and each full beat plays the next note. The light
	/// follows the speed and the dark fades against it.
	/// </summary>
	private void Update()
	{
		float deltaAngolo = manovellaRigid.angularVelocity.magnitude * Mathf.Rad2Deg * Time.deltaTime;
		velocita = coperchio.activeSelf ? 0f : Mathf.Clamp01(deltaAngolo / deltaAngoloMassimo);
		velocitaSmooth = Mathf.Lerp(velocitaSmooth, velocita, lerpVelocitaSmooth * Time.deltaTime);
		progressoBattuta += velocitaSmooth * modficatoreVelocitaProgresso * Time.deltaTime;
		if (progressoBattuta >= durataBattuta)
		{
			progressoBattuta -= durataBattuta;
			Suona();
		}
		luce.color = new Color(luce.color.r, luce.color.g, luce.color.b, alfaLuceIniziale * velocitaSmooth);
		buio.color = new Color(buio.color.r, buio.color.g, buio.color.b, 1f - velocitaSmooth);
	}

	/// <summary>
	/// Plays the melody's note of this beat (a rest plays nothing) and moves to the next beat,
	/// back to the first after the last; each note sends a note particle and turns the stars.
	/// </summary>
	public void Suona()
	{
		Melodia.Note nota = melodia.spartito[battutaAttuale];
		battutaAttuale = (battutaAttuale + 1) % melodia.spartito.Count;
		if (nota == Melodia.Note.Pausa)
			return;
		// note holds the clips from Do to DoAlto, so Do (1) is note[0].
		AudioManager.Instance.Play(note[(int)nota - 1]);
		particellaNote.Emit(1);
		foreach (StellaCarillon stella in stelle)
			stella.Gira();
	}

	public AudioClip[] note;

	[Reordable]
	public Melodia[] melodie;

	/// <summary>
	/// Kept separate from the serialized melodie array, which is marked Reordable for the
	/// Inspector.
	/// </summary>
	private Melodia melodia;

	public float deltaAngoloMassimo;

	public int indiceMelodia;

	public Transform manovella;

	public Rigidbody manovellaRigid;

	public GameObject coperchio;

	public ParticleSystem particellaNote;

	public SpriteRenderer luce;

	public Material materialeSfondo;

	public SpriteRenderer buio;

	public StellaCarillon[] stelle;

	public float durataBattuta;

	public float progressoBattuta;

	public int battutaAttuale;

	public float modficatoreVelocitaProgresso;

	public float velocita;

	public float velocitaSmooth;

	public float lerpVelocitaSmooth;

	private float alfaLuceIniziale;
}
