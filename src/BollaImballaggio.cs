/*
 * Drives one cell of a bubble-wrap sheet owned by the GestoreBubbleWrap singleton. Inizializza and
 * Rigenera give the cell a random intact sprite and enable its collider. Update keeps its scale at
 * one and tints it from its state or from its distance to the proximity finger. It also pops the
 * cell when the index finger comes within 0.45 units. A popped cell pops intact neighbours in its
 * row and column, so a pop spreads across the sheet, and each pop asks the manager to check
 * whether all cells are done.
 */
using System;
using CalveNor.Shared.Firebase;
using CalveNor.Shared.Tracking;
using UnityEngine;

public class BollaImballaggio : MonoBehaviour
{
	public GestoreBubbleWrap gestoreBolle;

	public bool scoppiata;

	public SpriteRenderer spriteRenderer;

	public int numero;

	public Collider2D coll;

	public Color coloreScoppiata;

	public Camera teleCamera;

	public void Inizializza(int num)
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		base.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		this.gestoreBolle = GestoreBubbleWrap.instance;
		this.numero = num;
		// Int Range excludes 6, so sprites 1 to 5 are used and spriteBolleSane needs at least six
		// entries.
		int indiceSprite = UnityEngine.Random.Range(1, 6);
		this.spriteRenderer.sprite = this.gestoreBolle.spriteBolleSane[indiceSprite];
		this.scoppiata = false;
		// The popped colour is taken from the first child's renderer colour.
		this.coloreScoppiata = base.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
		this.coloreScoppiata.b = 123f;
		base.gameObject.layer = LayerMask.NameToLayer(LayerMask.LayerToName(18));
	}

	private void Update()
	{
		// Scale is forced back to one on every frame, whatever else changes it.
		if (base.transform.localScale != Vector3.one)
		{
			base.transform.localScale = Vector3.one;
		}
		if (this.gestoreBolle.isEditor)
		{
			base.transform.GetComponent<SpriteRenderer>().sprite = this.gestoreBolle.spriteBolleSane[this.gestoreBolle.sfondo];
			if (this.scoppiata || this.gestoreBolle.scoperta)
			{
				this.spriteRenderer.color = this.coloreScoppiata;
			}
			else
			{
				this.spriteRenderer.color = Color.white;
			}
		}
		else
		{
			if (this.scoppiata || this.gestoreBolle.scoperta)
			{
				this.spriteRenderer.color = this.coloreScoppiata;
			}
			else
			{
				// Proximity tint: at 0.6 units or closer the cell takes its second child's colour,
				// at 2.6 or more plain white, and at 1.6 halfway between.
				this.spriteRenderer.color = Color.Lerp(base.transform.GetChild(1).GetComponent<SpriteRenderer>().color, Color.white, Mathf.InverseLerp(0.6f, 2.6f, Vector2.Distance(base.transform.position, GestoreBubbleWrap.instance.deditoProssimita.position)));
			}
		}
		if (this.gestoreBolle != null)
		{
			if (this.gestoreBolle.scoperta)
			{
				// This is assigned after the branch above, so while scoperta is set this proximity
				// tint is what shows.
				this.spriteRenderer.color = Color.Lerp(base.transform.GetChild(1).GetComponent<SpriteRenderer>().color, Color.white, Mathf.InverseLerp(0.6f, 2.6f, Vector2.Distance(base.transform.position, GestoreBubbleWrap.instance.deditoProssimita.position)));
			}
			if (this.gestoreBolle.scoperta)
			{
				this.coll.enabled = false;
			}
			// With no deditoIndice the comparison point stays at the cell itself, giving distance
			// 0, so the touch branch runs.
			Vector3 position = base.transform.position;
			if (this.gestoreBolle.deditoIndice != null)
			{
				position = this.gestoreBolle.deditoIndice.position;
			}
			// Within 0.45 units of the index finger counts as a touch; the event fires and the
			// bubble pops only if it is not yet popped.
			if (Vector2.Distance(base.transform.position, position) < 0.45f)
			{
				if (!this.scoppiata)
				{
					TrackingsManager.instance.Track(new FirebaseTracking("BollaBubbleWrapScoppiata_" + (this.gestoreBolle.sfondo + 1)));
					this.Scoppia();
				}
				this.coll.enabled = false;
				this.gestoreBolle.controllaTutteScoppiate();
			}
			if (this.scoppiata)
			{
				foreach (BollaImballaggio bollaImballaggio in this.gestoreBolle.bolleVisibili)
				{
					// Exact float equality selects cells in the same column here and the same row
					// below. InverseLerp clamps, so the test passes only for distances under 0.5,
					// including this cell itself, which Scoppia ignores because it is already
					// popped.
					if (bollaImballaggio.transform.position.x == base.transform.position.x)
					{
						if (Mathf.InverseLerp(0.36f, 0.5f, Vector2.Distance(base.transform.position, bollaImballaggio.gameObject.transform.position)) < 1f)
						{
							bollaImballaggio.Scoppia();
						}
					}
				}
				foreach (BollaImballaggio bollaImballaggio2 in this.gestoreBolle.bolleVisibili)
				{
					if (bollaImballaggio2.transform.position.y == base.transform.position.y)
					{
						if (Mathf.InverseLerp(0.36f, 0.5f, Vector2.Distance(base.transform.position, bollaImballaggio2.gameObject.transform.position)) < 1f)
						{
							bollaImballaggio2.Scoppia();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Pops the bubble with its sound. Guarded by scoppiata so repeated calls from neighbours do
	/// nothing after the first.
	/// </summary>
	public void Scoppia()
	{
		if (!this.scoppiata)
		{
			this.scoppiata = true;
			this.coll.enabled = false;
			AudioManager.Instance.Play(GameManager.Instance.suoni[2], UnityEngine.Random.Range(0.15f, 0.3f));
			foreach (SpriteRenderer figlio in base.GetComponentsInChildren<SpriteRenderer>(true))
			{
				// Renderers whose parent is neither this transform nor null are made transparent
				// and deactivated; direct children keep their look.
				SpriteRenderer rendererFiglio = figlio.GetComponent<Transform>().GetComponent<SpriteRenderer>();
				if (figlio.gameObject.transform.parent != base.transform && rendererFiglio != null && figlio.gameObject.transform.parent != null)
				{
					Color color = rendererFiglio.color;
					rendererFiglio.color = new Color(color.r, color.g, color.b, 0f);
					rendererFiglio.gameObject.SetActive(false);
				}
			}
			base.GetComponent<Animator>().SetTrigger("Scoppia");
			// Range(0, 100) gives 0 to 99, so 80 to 99 is a 20% chance. The camera trigger is
			// named after the new count, e.g. "3" on the third such pop.
			if (UnityEngine.Random.Range(0, 100) >= 80)
			{
				this.gestoreBolle.numScoppiate++;
				this.teleCamera.GetComponent<Animator>().SetTrigger(this.gestoreBolle.numScoppiate.ToString());
			}
			this.gestoreBolle.controllaTutteScoppiate();
		}
	}

	public void Rigenera(int num)
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.scoppiata = false;
		this.coll.enabled = true;
		this.numero = num;
		int indiceSprite = UnityEngine.Random.Range(1, 6);
		this.spriteRenderer.sprite = this.gestoreBolle.spriteBolleSane[indiceSprite];
		// Mirrors the hiding loop in Scoppia, restoring full alpha and activating the same
		// renderers.
		foreach (Transform figlio in base.GetComponentsInChildren<Transform>(true))
		{
			SpriteRenderer rendererFiglio = figlio.GetComponent<SpriteRenderer>();
			if (figlio.gameObject.transform.parent != base.transform && rendererFiglio != null && figlio.gameObject.transform.parent != null)
			{
				Color color = rendererFiglio.color;
				rendererFiglio.color = new Color(color.r, color.g, color.b, 1f);
				rendererFiglio.gameObject.SetActive(true);
			}
		}
		this.coloreScoppiata = new Color(this.coloreScoppiata.r, this.coloreScoppiata.g, this.coloreScoppiata.b, 1f);
		base.gameObject.layer = LayerMask.NameToLayer(LayerMask.LayerToName(18));
	}
}
