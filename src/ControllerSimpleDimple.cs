using UnityEngine;

public partial class ControllerSimpleDimple : MonoBehaviour
{
	/// <summary>
	/// The looping source is registered only when a SoundsManager instance exists.
	/// </summary>
	public void Start()
	{
		SoundsManager instance = SoundsManager.Instance;
		if (instance != null)
		{
			instance.AddAudioSourceLoopingNoPause(base.gameObject.GetComponent<AudioSource>());
		}
	}

	public void Gira()
	{
		// isGirando blocks a second spin while one runs.
		if (base.enabled && !this.isGirando)
		{
			base.StartCoroutine(this.GiraCoroutine());
		}
	}

	public AudioClip suonoGirata;

	public Material materialeOmbra;

	public ContenitoreSimpleDimple[] simpleDimples;

	private bool isGirando;
}
