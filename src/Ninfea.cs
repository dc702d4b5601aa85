using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Ninfea
public class Ninfea : MonoBehaviour
{
	public Color[] coloriNinfea;
	public Color[] coloriFiore;
	public GameObject fiore;
	public SpriteRenderer spriteFoglia;
	public AudioClip suonoCollisione;
	public SpriteRenderer spriteFiore;
	
	private Transform trans;
	private Vector3 posIniziale;

	private void Start()
	{
		trans = transform;
		posIniziale = trans.position;
		Genera();
	}

	/// <summary>
	/// Unity calls this only when no camera renders the object, and in the editor that includes the
	/// Scene view camera. The lily drifted off screen: a new one starts from where this one began.
	/// </summary>
	private void OnBecameInvisible()
	{
		trans.position = posIniziale;
		Genera();
	}

	/// <summary>
	/// Unity calls this only if both objects have a Collider2D and at least one has a non-kinematic
	/// Rigidbody2D. A bump sounds and makes the lily's flower bloom.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision)
	{
		AudioManager.Instance.Play(suonoCollisione);
		Nasci();
	}

	private void Nasci()
	{
		fiore.SetActive(true);
	}

	/// <summary>
	/// A new lily: leaf and flower get random colours, and the flower waits to bloom.
	/// </summary>
	private void Genera()
	{
		spriteFoglia.color = coloriNinfea[UnityEngine.Random.Range(0, coloriNinfea.Length)];
		spriteFiore.color = coloriFiore[UnityEngine.Random.Range(0, coloriFiore.Length)];
		fiore.SetActive(false);
	}
}
