using Il2CppDummyDll;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sprites frames on spriteRenderer at velocita; loop decides whether it restarts.
/// </summary>
public class Onda : MonoBehaviour
{
	/// <summary>
	/// OnEnable fires on every re-activation, not only the first, so a pooled wave animates again.
	/// </summary>
	private void OnEnable()
	{
	}

	[Attribute(Name = "IteratorStateMachineAttribute", RVA = "0x5CF60C", Offset = "0x5CF60C")]
	private IEnumerator Animazione()
	{
		return default(IEnumerator);
	}

	[FieldOffset(Offset = "0x18")]
	public float velocita;

	[FieldOffset(Offset = "0x1C")]
	public bool loop;

	[FieldOffset(Offset = "0x20")]
	public Sprite[] sprites;

	[FieldOffset(Offset = "0x28")]
	public SpriteRenderer spriteRenderer;
}
