using UnityEngine;

public class ManticeAlchemy : MonoBehaviour
{
	/// <summary>
	/// Header and Space attributes change only Inspector layout, not runtime behaviour.
	/// </summary>
	[Header("Impostazioni")]
	public float velocitaPressione;

	public float velocitaRilascio;

	public float valoreCalorePerSoffio;

	public float valoreCalorePerSoffioGrande;

	[Header("Riferimenti")]
	public ControllerAlchemy controller;

	public Transizione transizione;

	public ParticleSystem sbuffo;

	public AudioClip[] suonoSbuffo;

	[Space(10f)]
	public Transform membrana;

	public Transform manicoSu;

	public Transform mantice;

	[Space(10f)]
	public Transform rotazioneSu;

	public Transform rotazioneGiu;

	/// <summary>
	/// The press and release animations each keep their own tween handle.
	/// </summary>
	private Tween tweenSoffio;

	private Tween tweenRilascio;

	public void Entra()
	{
	}

	public void Esci()
	{
	}

	public void PremiSoffietto()
	{
	}

	public void RilasciaSoffietto()
	{
	}

	public void Soffia()
	{
	}

	private void Rilascia()
	{
	}

	public void EliminaTween()
	{
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame.
	/// </summary>
	private void LateUpdate()
	{
	}
}
