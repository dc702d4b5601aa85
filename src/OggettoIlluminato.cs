/*
 * Holds the object's skinned mesh renderer and its plain mesh renderer, both set in the Inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Oggetto Illuminato
public class OggettoIlluminato : MonoBehaviour
{
	public SkinnedMeshRenderer skinnedMeshRenderer;
	public MeshRenderer meshRenderer;
	
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_10;

	private void Inizializza() { }

	/// <summary>
	/// Unity calls this in the editor whenever a serialized value changes.
	/// </summary>
	private void OnValidate() { }

	private void Reset() { }
}
