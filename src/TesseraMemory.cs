/*
 * A memory tile that shows a fruit sprite chosen by its enum, flips over through its animator and
 * reports the flip to the controller once it is done. GiraTessera clears coperta before triggering
 * Gira, so repeated calls flip it only once.
 */
using UnityEngine;

public class TesseraMemory : MonoBehaviour
{
	public void CreaTessera(TesseraMemory.TipoTesseraMemory tipoTessera)
	{
		this.frutto = tipoTessera;
		// The enum value is the index into spriteFrutta, so the sprites must follow the enum
		// order, Banana at 0 through Mirtillo at 8.
		int frutto = (int)this.frutto;
		this.spriteImmagine.sprite = this.spriteFrutta[frutto];
	}

	public void CopriTessera()
	{
		base.GetComponent<Animator>().SetTrigger("Copri");
		base.GetComponent<AudioSource>().Play();
	}

	public void GiraTessera()
	{
		if (this.coperta)
		{
			this.coperta = false;
			base.GetComponent<Animator>().SetTrigger("Gira");
		}
	}

	public void GiroCompletato()
	{
		// Only an uncovered tile is passed to the controller's GiraCarta.
		if (!this.coperta)
		{
			this.controllerMemory.GiraCarta(this);
		}
	}

	public TesseraMemory.TipoTesseraMemory frutto;

	[Space]
	public ControllerMemory controllerMemory;

	public GameObject meshTessera;

	public GameObject ombraTessera;

	public SpriteRenderer spriteImmagine;

	public Sprite[] spriteFrutta;

	public bool coperta;

	public float velocitaRotazioneTessera;

	[ReadOnly]
	public bool isRotating;

	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_14;

	public enum TipoTesseraMemory
	{
		Banana,
		Mela,
		Ciliegia,
		Pera,
		Limone,
		Fragola,
		Susina,
		Arancio,
		Mirtillo
	}
}
