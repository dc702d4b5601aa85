/*
 * Animates a breathing guide. Ingrandisci moves the bubble and the caption up to their final local
 * y over tempoRespiro with the breath-in curves, and Riduci moves them back with the breath-out
 * curves. Each bubble update rescales the background to match. Unless muto is set, the audio is
 * unmuted through the breath-in and muted through the breath-out. Start waits 0.5 seconds,
 * reverses the caption transition, then hides scrittaTransizione after another 0.25.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class Breath : MonoBehaviour
{
	public Transform bolla;

	/// <summary>
	/// The scala fields for bubble and caption are local y positions, not scales.
	/// </summary>
	public float scalaInizialeBolla;

	public float scalaFinaleBolla;

	public float modificatoreVolume;

	[Space]
	public Transform bollaSfondo;

	public float scalaInizialeBollaSfondo;

	public float scalaFinaleBollaSfondo;

	[Space]
	public Transform scrittaBreath;

	public float scalaInizialeScritta;

	public float scalaFinaleScritta;

	public MeshFilter meshFilterBreath;

	public Mesh mesh_IN;

	public Mesh mesh_OUT;

	[Space]
	public Transform overlayTransizione;

	public Material materialeTransizione;

	public AnimationCurve curvaTransizione;

	[Space]
	public AudioSource myAudioSource;

	public bool muto;

	[Space]
	public float tempoRespiro;

	public AnimationCurve easingBreathIn;

	public AnimationCurve easingBreathOut;

	public AnimationCurve easingBreathInScritta;

	public AnimationCurve easingBreathOutScritta;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		this.VaiIndietroTransizione(Transizione.TipoTransizione.Scritta);
		yield return new WaitForSeconds(0.25f);
		this.scrittaTransizione.gameObject.SetActive(false);
	}

	private void Ingrandisci()
	{
		LTDescr tweenBolla = LeanTween.moveLocal(this.bolla.gameObject, new Vector3(0f, this.scalaFinaleBolla, 0f), this.tempoRespiro).setOnUpdate(delegate(float valore)
		{
			this.ScalaSfondo();
		});
		tweenBolla.setEase(this.easingBreathIn);
		LTDescr tweenScritta = LeanTween.moveLocal(this.scrittaBreath.gameObject, new Vector3(0f, this.scalaFinaleScritta, 0f), this.tempoRespiro);
		tweenScritta.setEase(this.easingBreathInScritta);
		if (!this.muto)
		{
			// Each update calls SetVolume(1), which unmutes the source; the tweened value only
			// sets how long this lasts.
			LTDescr tweenVolume = LeanTween.value(this.myAudioSource.gameObject, 0f, 120f, this.tempoRespiro).setOnUpdate(delegate(float volume)
			{
				this.SetVolume(1f);
			});
			tweenVolume.setEase(this.easingBreathIn);
		}
	}

	private void Riduci()
	{
		LTDescr tweenBolla = LeanTween.moveLocal(this.bolla.gameObject, new Vector3(0f, this.scalaInizialeBolla, 0f), this.tempoRespiro).setOnUpdate(delegate(float valore)
		{
			this.ScalaSfondo();
		});
		tweenBolla.setEase(this.easingBreathOut);
		LTDescr tweenScritta = LeanTween.moveLocal(this.scrittaBreath.gameObject, new Vector3(0f, this.scalaInizialeScritta, 0f), this.tempoRespiro);
		tweenScritta.setEase(this.easingBreathOutScritta);
		if (!this.muto)
		{
			LTDescr tweenVolume = LeanTween.value(this.myAudioSource.gameObject, 0f, 120f, this.tempoRespiro).setOnUpdate(delegate(float volume)
			{
				this.SetVolume(0f);
			});
			tweenVolume.setEase(this.easingBreathOut);
		}
	}

	/// <summary>
	/// The background circle stretches with the bubble: from its start scale with the bubble at
	/// scalaInizialeBolla to its end scale with the bubble at scalaFinaleBolla.
	/// </summary>
	private void ScalaSfondo()
	{
		// Example: a bubble range of 0 to 2 with the bubble at y 1 gives progress 0.5, so a
		// background range of 1 to 3 yields y scale 2.
		float progresso = Mathf.InverseLerp(this.scalaInizialeBolla, this.scalaFinaleBolla, this.bolla.localPosition.y);
		this.bollaSfondo.localScale = new Vector3(1f, Mathf.Lerp(this.scalaInizialeBollaSfondo, this.scalaFinaleBollaSfondo, progresso), 1f);
	}

	public void CambiaVelocita(Slider slider)
	{
		// The slider value becomes the seconds per half breath, used from the next Ingrandisci or
		// Riduci.
		this.tempoRespiro = slider.value;
	}

	public void ToggleMusica()
	{
		this.muto = !this.muto;
		this.SetVolume(this.muto ? 0 : 1);
		this.outSprite = !this.outSprite;
		// Each toggle, either way, switches vibration off.
		VibrationManager.instance.SetVibrazioneAttiva(false);
	}

	public void SetVolume(float volume)
	{
		// Only exactly 0 mutes; any other value unmutes, and the volume level itself is left
		// unchanged.
		this.myAudioSource.mute = (volume == 0f);
	}
}
