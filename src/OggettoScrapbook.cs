using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Oggetto Scrapbook
public class OggettoScrapbook : MonoBehaviour
{
	[Header("Oggetto")]
	public int livelloOccupato;
	/// <summary>
	/// All renderers under a SortingGroup are sorted as one unit against other renderers.
	/// </summary>
	public SortingGroup sortingGroup;
	public Vector2 intervalloScala;
	
	[Header("Outline")]
	public Material materialeSelezionato;
	public Material materialeDefault;
	
	public SpriteRenderer spriteSuCuiApplicareOutline;
	
	[HideInInspector]
	public Vector3 scalaIniziale;

	/// <summary>Where the touch took the object, from its centre.</summary>
	[HideInInspector]
	public Vector2 offset;
	
	private SpriteRenderer[] listaSprite;
	private bool spritePresi;

	public void Inizializza()
	{
		scalaIniziale = transform.localScale;
		PrendiListaSprite();
	}

	public void ToggleRitagliato() { }

	/// <summary>
	/// The stacking level: sorted above the lower ones, and lower on y by 0.01 a level, as
	/// ControllerScrapbook places it.
	/// </summary>
	public void ImpostaLivello(int livello)
	{
		livelloOccupato = livello;
		if (sortingGroup != null) sortingGroup.sortingOrder = livello;
		transform.position = new Vector3(transform.position.x, 0 - 0.01f * livello, transform.position.z);
	}

	/// <summary>The selected object wears the outline material.</summary>
	public void SetSelezionato(bool valore)
	{
		spriteSuCuiApplicareOutline.material = valore ? materialeSelezionato : materialeDefault;
	}

	public void DisattivaMesh()
	{
		SetSelezionato(true);
	}

	public void AttivaMesh()
	{
		SetSelezionato(false);
	}

	public void Distruggi()
	{
		Destroy(gameObject);
	}

	private void OnDrawGizmosSelected() { }

	private void PrendiListaSprite()
	{
		if (spritePresi) return;
		listaSprite = GetComponentsInChildren<SpriteRenderer>();
		spritePresi = true;
	}
}
