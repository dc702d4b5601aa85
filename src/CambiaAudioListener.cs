/*
 * At Start, enables the assigned AudioListener or, when none is set, one picked at random among
 * those found, and disables every other listener FindObjectsOfType returns.
 */
using System;
using UnityEngine;

public class CambiaAudioListener : MonoBehaviour
{
	private void Start()
	{
		if (this.audioListenerDaAttivare == null)
		{
			AudioListener[] ascoltatori = UnityEngine.Object.FindObjectsOfType<AudioListener>();
			if (ascoltatori.Length != 0)
			{
				this.audioListenerDaAttivare = ascoltatori[UnityEngine.Random.Range(0, ascoltatori.Length)];
			}
		}
		AudioListener[] ascoltatoriAttivi = UnityEngine.Object.FindObjectsOfType<AudioListener>();
		for (int i = 0; i < ascoltatoriAttivi.Length; i++)
		{
			ascoltatoriAttivi[i].enabled = (ascoltatoriAttivi[i] == this.audioListenerDaAttivare);
		}
	}

	public AudioListener audioListenerDaAttivare;
}
