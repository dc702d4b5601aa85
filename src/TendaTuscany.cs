using UnityEngine;

/// <summary>
/// Plays a rustle while a touch keeps moving the curtain, when its mirrored x lies inside the band
/// between the inner and outer limits.
/// </summary>
public class TendaTuscany : MonoBehaviour
{
	public void OnKeep(Tocco tocco)
	{
		AudioSource myAudioSource = base.GetComponent<AudioSource>();
		float x = base.transform.position.x;
		// The band edges move with the current volume times modificatoreMovimento, so a louder
		// source narrows the band the next rustle must fall in.
		if (-x > this.limiteEsterno.position.x - myAudioSource.volume * this.modificatoreMovimento)
		{
			float x2 = base.transform.position.x;
			if (-x2 < this.limiteInterno.position.x + myAudioSource.volume * this.modificatoreMovimento)
			{
				float profondita = Mathf.Abs(base.transform.position.x) - this.limiteInterno.position.x;
				float distanzaLimiti = this.limiteEsterno.position.x - this.limiteInterno.position.x;
				// Volume rises with depth between the limits: inner x 1, outer x 3 and position x
				// -2 give profondita 1, distanza 2, so sogliaRumore plus 0.07.
				myAudioSource.volume = this.sogliaRumore + profondita * 1f / distanzaLimiti * 0.14f;
				myAudioSource.clip = this.suonoFruscio[global::UnityEngine.Random.Range(0, this.suonoFruscio.Length)];
				myAudioSource.Play();
			}
		}
	}

	public float modificatoreMovimento;

	public Transform limiteEsterno;

	public Transform limiteInterno;

	public float sogliaRumore;

	public AudioClip[] suonoFruscio;
}
