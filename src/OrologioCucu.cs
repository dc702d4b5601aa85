using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cuckoo clock: a tap drives the bird, both pendulums and the hands, and plays suonoUccellino.
/// </summary>
public class OrologioCucu : MonoBehaviour
{
	public Muovi uccellino;

	public Muovi pendoloSinistra;

	public Muovi pendoloDestra;

	public Rotazione lancettaMinuti;

	public Rotazione lancettaOre;

	public AudioClip suonoUccellino;

	/// <summary>
	/// Guards against starting a second interaction while CoroutineInterazione is still running.
	/// </summary>
	private bool isAgendo;

	[SerializeField]
	private bool inspector_bottone_17;

	public void OnTap(Tocco tocco)
	{
		Interagisci();
	}

	public void Interagisci()
	{
		if (!isAgendo)
			StartCoroutine(CoroutineInterazione());
	}

	/// <summary>
	/// The bird, the pendulums and the hands start together with the cuckoo's song; a new tap is
	/// taken once the song is over.
	/// </summary>
	public IEnumerator CoroutineInterazione()
	{
		isAgendo = true;
		AudioManager.Instance.Play(suonoUccellino);
		uccellino.PlayOneShot();
		pendoloSinistra.PlayOneShot();
		pendoloDestra.PlayOneShot();
		lancettaMinuti.PlayOneShot();
		lancettaOre.PlayOneShot();
		yield return new WaitForSeconds(suonoUccellino.length);
		isAgendo = false;
	}
}
