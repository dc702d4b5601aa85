using System;
using UnityEngine;

public class CambiaAudioListener : MonoBehaviour
{
	private void Start()
	{
		// With no listener set, a random listener from the scene is chosen.
		if (this.audioListenerDaAttivare == null)
		{
			AudioListener[] array = UnityEngine.Object.FindObjectsOfType<AudioListener>();
			if (array.Length != 0)
			{
				this.audioListenerDaAttivare = array[UnityEngine.Random.Range(0, array.Length)];
			}
		}
		// Only active objects are found; all but the chosen one are disabled, so exactly one stays
		// on if it is among them.
		AudioListener[] array2 = UnityEngine.Object.FindObjectsOfType<AudioListener>();
		for (int i = 0; i < array2.Length; i++)
		{
			array2[i].enabled = (array2[i] == this.audioListenerDaAttivare);
		}
	}

	public AudioListener audioListenerDaAttivare;
}
