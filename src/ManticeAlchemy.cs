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

	/// <summary>
	/// Set while sulphur is being put in: the controller lets ingredients be picked up only then.
	/// </summary>
	[HideInInspector]
	public bool mettendoSolfo;

	bool premuto, arrivatoInFondo;

	public void Entra()
	{
		transizione.Appari();
	}

	public void Esci()
	{
		EliminaTween();
		transizione.Scompari();
	}

	/// <summary>
	/// Lowers the handle to rotazioneGiu; reaching the bottom blows the big puff.
	/// </summary>
	public void PremiSoffietto()
	{
		EliminaTween();
		premuto = true;
		arrivatoInFondo = false;
		tweenSoffio = LorrariaTween.Ruota(manicoSu.gameObject, rotazioneGiu.localRotation, 1f / velocitaPressione).SetOnComplete(() =>
		{
			arrivatoInFondo = true;
			Soffia();
		});
	}

	/// <summary>
	/// A press let go before the bottom still blows, with the small puff; the handle then rises.
	/// </summary>
	public void RilasciaSoffietto()
	{
		if (premuto)
			Soffia();
		Rilascia();
	}

	/// <summary>
	/// One puff: particles, sound, and the heat it takes off the cauldron.
	/// </summary>
	public void Soffia()
	{
		premuto = false;
		sbuffo.Play();
		AudioManager.Instance.Play(suonoSbuffo);
		controller.SoffiettoPremuto(arrivatoInFondo ? valoreCalorePerSoffioGrande : valoreCalorePerSoffio);
	}

	private void Rilascia()
	{
		EliminaTween();
		arrivatoInFondo = false;
		tweenRilascio = LorrariaTween.Ruota(manicoSu.gameObject, rotazioneSu.localRotation, 1f / velocitaRilascio);
	}

	public void EliminaTween()
	{
		tweenSoffio?.Elimina();
		tweenRilascio?.Elimina();
		tweenSoffio = tweenRilascio = null;
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame: the membrane stretches with the handle, from
	/// flat at rotazioneGiu to full at rotazioneSu.
	/// </summary>
	private void LateUpdate()
	{
		float apertura = Quaternion.Angle(rotazioneGiu.localRotation, rotazioneSu.localRotation);
		float aperto = apertura > 0f ? Quaternion.Angle(rotazioneGiu.localRotation, manicoSu.localRotation) / apertura : 1f;
		membrana.localScale = new Vector3(membrana.localScale.x, Mathf.Clamp01(aperto), membrana.localScale.z);
	}
}
