using System;
using UnityEngine;

public class TriggerPannocchia : MonoBehaviour
{
	public ControllerPannocchia controllerPannocchia;
	public AudioClip[] suonoPopCorn;
	/// <summary> The cob's transform, brought under the finger when it comes onto the trigger. </summary>
	public Transform transformPannocchia;
	/// <summary> Where the finger came onto the cob. </summary>
	public Vector3 posizioneOggetto0;

	public void OnTriggerEnter(Collider collider)
	{
		this.EsplodiChicco(collider.gameObject);
	}

	public void EsplodiChicco(GameObject chicco)
	{
		// Pitch varies between 1.0 and 1.2 so repeated pops differ.
		AudioManager.Instance.Play(suonoPopCorn[UnityEngine.Random.Range(0, this.suonoPopCorn.Length)], 1.1f + UnityEngine.Random.Range(-0.1f, 0.1f));
		UnityEngine.Object.Instantiate(this.controllerPannocchia.fumo, chicco.transform.position, Quaternion.identity);
		UnityEngine.Object.Instantiate(this.controllerPannocchia.chiccoScoppiato, chicco.transform.position, Quaternion.identity);
		// The count is updated before ControllaPottorino runs, so that check sees this kernel; the
		// kernel is destroyed last because its position is still needed for the effects.
		this.controllerPannocchia.AumentaChicchiScoppiati();
		this.controllerPannocchia.ControllaPottorino();
		UnityEngine.Object.Destroy(chicco);
	}
}
