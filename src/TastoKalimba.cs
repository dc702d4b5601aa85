/*
 * Plays this key's sound with one shot, triggers its Click animation, then the pendulum's one shot
 * and the particles, each only if assigned.
 */
using UnityEngine;

public class TastoKalimba : MonoBehaviour
{
	public void OnExit()
	{
		base.GetComponent<AudioSource>().PlayOneShot(this.suono);
		base.GetComponent<Animator>().SetTrigger("Click");
		if (this.pendolo != null)
		{
			this.pendolo.PlayOneShot();
		}
		if (this.particella != null)
		{
			this.particella.Play();
		}
	}

	public AudioClip suono;

	public Pendolo pendolo;

	public ParticleSystem particella;
}
