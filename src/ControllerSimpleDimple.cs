/*
 * Turns a board of bubble containers over. Gira starts GiraCoroutine only while the component is
 * enabled and no turn is running; the coroutine animates the rotation and then flips each bubble's
 * direction. Start registers the object's AudioSource with the AudioManager if one exists.
 */
using System.Collections;
using UnityEngine;

public partial class ControllerSimpleDimple : MonoBehaviour
{
	public void Start()
	{
		AudioManager instance = AudioManager.Instance;
		if (instance != null)
		{
			instance.AddAudioSourceLoopingNoPause(base.gameObject.GetComponent<AudioSource>());
		}
	}

	public void Gira()
	{
		if (base.enabled && !this.isGirando)
		{
			base.StartCoroutine(this.GiraCoroutine());
		}
	}

	/// <summary>
	/// Flips every side of the board half a turn about its y axis in one second, with the flip
	/// sound; a flipped bubble faces the other way.
	/// </summary>
	private IEnumerator GiraCoroutine()
	{
		this.isGirando = true;
		AudioManager.Instance.Play(this.suonoGirata);
		// Keeping the starting rotations lets every frame rotate from the start instead of piling
		// up per-frame steps.
		Quaternion[] inizio = new Quaternion[this.simpleDimples.Length];
		for (int i = 0; i < inizio.Length; i++)
		{
			inizio[i] = this.simpleDimples[i].transform.rotation;
		}
		// Because a advances by frame time, the turn lasts about one second.
		for (float a = 0f; a < 1f; a += Time.deltaTime)
		{
			for (int i = 0; i < inizio.Length; i++)
			{
				this.simpleDimples[i].transform.rotation = inizio[i] * Quaternion.Euler(0f, 180f * a, 0f);
			}
			yield return null;
		}
		for (int i = 0; i < inizio.Length; i++)
		{
			// Snaps to exactly 180 degrees, since the last frame usually stops short of a = 1.
			this.simpleDimples[i].transform.rotation = inizio[i] * Quaternion.Euler(0f, 180f, 0f);
			foreach (BollaSimpleDimple bolla in this.simpleDimples[i].tutteLeBolle)
			{
				// Up becomes Down; any other value becomes Up.
				bolla.direzioneAttuale = bolla.direzioneAttuale == Direzione.Up ? Direzione.Down : Direzione.Up;
			}
		}
		this.isGirando = false;
	}

	public AudioClip suonoGirata;

	public Material materialeOmbra;

	public ContenitoreSimpleDimple[] simpleDimples;

	private bool isGirando;
}
