/*
 * Turns a carousel on and off with a tap. Start disables the top rotation and every sled mover, so
 * the ride begins still. OnTap toggles on the acceso flag. Accendi enables the movers, clicks the
 * switch unless asked not to, and starts the audio source. Spegni disables them and stops the
 * audio.
 */
using UnityEngine;
public class CaroselloGiostra : MonoBehaviour
{
	public Rotazione scriptRotazioneTop;
	public Muovi[] scriptMovimentoSlitte;
	public AudioSource audioSource;
	public AudioClip suonoInterruttore;
	private bool acceso;
	private void Start()
	{
		scriptRotazioneTop.enabled = false;
		Muovi[] slitte = scriptMovimentoSlitte;
		for (int i = 0; i < slitte.Length; i++)
		{
			slitte[i].enabled = false;
		}
	}
	public void OnTap(Tocco tocco)
	{
		if (!acceso)
		{
			Accendi();
		}
		else
		{
			Spegni();
		}
	}
	public void Accendi(bool suonoInterruttore = true)
	{
		scriptRotazioneTop.enabled = true;
		Muovi[] slitte = scriptMovimentoSlitte;
		for (int i = 0; i < slitte.Length; i++)
		{
			slitte[i].enabled = true;
		}
		// The switch clicks unless the caller asks for silence.
		if (suonoInterruttore)
		{
			// The parameter has the same name as the clip field, so this picks the field.
			audioSource.PlayOneShot(this.suonoInterruttore);
		}
		audioSource.Play();
		acceso = true;
	}
	public void Spegni()
	{
		scriptRotazioneTop.enabled = false;
		Muovi[] slitte = scriptMovimentoSlitte;
		for (int i = 0; i < slitte.Length; i++)
		{
			slitte[i].enabled = false;
		}
		audioSource.Stop();
		acceso = false;
	}
}
