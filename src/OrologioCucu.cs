using Il2CppDummyDll;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cuckoo clock: a tap drives the bird, both pendulums and the hands, and plays suonoUccellino.
/// </summary>
public class OrologioCucu : MonoBehaviour
{
	[Token(Token = "0x4001B25")]
	[FieldOffset(Offset = "0x18")]
	public Muovi uccellino;

	[Token(Token = "0x4001B26")]
	[FieldOffset(Offset = "0x20")]
	public Muovi pendoloSinistra;

	[Token(Token = "0x4001B27")]
	[FieldOffset(Offset = "0x28")]
	public Muovi pendoloDestra;

	[Token(Token = "0x4001B28")]
	[FieldOffset(Offset = "0x30")]
	public Rotazione lancettaMinuti;

	[Token(Token = "0x4001B29")]
	[FieldOffset(Offset = "0x38")]
	public Rotazione lancettaOre;

	[Token(Token = "0x4001B2A")]
	[FieldOffset(Offset = "0x40")]
	public AudioClip suonoUccellino;

	/// <summary>
	/// Guards against starting a second interaction while CoroutineInterazione is still running.
	/// </summary>
	[Token(Token = "0x4001B2B")]
	[FieldOffset(Offset = "0x48")]
	private bool isAgendo;

	[Token(Token = "0x4001B2C")]
	[FieldOffset(Offset = "0x49")]
	[SerializeField]
	[Attribute(Name = "ButtonInspector", RVA = "0x5C2BE0", Offset = "0x5C2BE0")]
	[Attribute(Name = "EnableInPlayMode", RVA = "0x5C2BE0", Offset = "0x5C2BE0")]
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
	[Attribute(Name = "IteratorStateMachineAttribute", RVA = "0x5CF70C", Offset = "0x5CF70C")]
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
