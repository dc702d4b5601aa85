/*
 * Holds a sprite array, a speed, a loop flag and a renderer. OnEnable runs no statements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Onda : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private IEnumerator Animazione()
	{
		return default(IEnumerator);
	}

	public float velocita;

	public bool loop;

	public Sprite[] sprites;

	public SpriteRenderer spriteRenderer;
}
