using System;
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public void Suona()
	{
		// The int overload excludes the maximum, so every clip can play. An empty suono throws.
		AudioController._instance.PlaySound(this.suono[UnityEngine.Random.Range(0, this.suono.Length)], false);
	}

	public AudioClip[] suono;

	public float pitch;

	public float randomPitch;

	public float volume;

	public bool waitForComplete;

	[SerializeField]
	[ButtonInspector]
	[EnableInPlayMode]
	private bool inspector_bottone_10;
}
