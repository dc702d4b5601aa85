using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// OnPress, OnRelease and Suona are public so other components or input handlers can call them.
/// </summary>
public class ControllerCarillon : MonoBehaviour
{
	private void Start()
	{
	}

	private void ApriCoperchio()
	{
	}

	private void ChiudiCoperchio()
	{
	}

	public void OnPress()
	{
	}

	public void OnRelease()
	{
	}

	private void Update()
	{
	}

	public void Suona()
	{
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
