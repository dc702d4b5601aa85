using UnityEngine;

public class TendaTuscany : MonoBehaviour
{
	/// <summary>
	/// Rustles only while the mirrored x lies between the outer and inner limits, with the band
	/// widened by current volume times modificatoreMovimento.
	/// </summary>
	public void OnKeep(Tocco tocco)
	{
		AudioSource myAudioSource = base.GetComponent<AudioSource>();
		Vector3 position = base.transform.position;
		float x = position.x;
		Vector3 position2 = this.limiteEsterno.position;
		if (-x > position2.x - myAudioSource.volume * this.modificatoreMovimento)
		{
			Vector3 position3 = base.transform.position;
			float x2 = position3.x;
			Vector3 position4 = this.limiteInterno.position;
			if (-x2 < position4.x + myAudioSource.volume * this.modificatoreMovimento)
			{
				// Volume rises linearly with depth past the inner limit: at the outer limit it is
				// sogliaRumore plus 0.14.
				float num2 = Mathf.Abs(base.transform.position.x) - this.limiteInterno.position.x;
				float num3 = this.limiteEsterno.position.x - this.limiteInterno.position.x;
				myAudioSource.volume = this.sogliaRumore + num2 * 1f / num3 * 0.14f;
				// A random clip from the array is picked each time; an empty array makes
				// Range(0,0) return 0 and the index throw.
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
