using UnityEngine;

/// <summary>
/// Scales the max distance of every active audio source once, by 0.15 divided by time scale times
/// 20 times smooth delta.
/// </summary>
public class TogliLimiteMaxSuoniContemporanei : MonoBehaviour
{
	private void Start()
	{
		float num = 20f;
		float num2 = Time.timeScale * num * Time.smoothDeltaTime;
		// At time scale 1 and 60 frames per second, num2 is 1/3 and the factor 0.45.
		float scalaDistanza = 0.15f * (1f / num2);
		AudioSource[] sorgentiAudio = Object.FindObjectsOfType<AudioSource>();
		int i = sorgentiAudio.Length;
		while (i-- > 0)
		{
			sorgentiAudio[i].maxDistance *= scalaDistanza;
		}
	}
}
