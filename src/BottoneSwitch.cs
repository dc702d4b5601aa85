/*
 * Toggles an Image between two sprites; any sprite other than spriteOn, null included, switches to
 * spriteOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottoneSwitch : MonoBehaviour
{
	public Sprite spriteOff;

	public Sprite spriteOn;

	public Image immagine;

	public void CambiaSprite()
	{
		if (this.immagine.sprite == this.spriteOn)
		{
			this.immagine.sprite = this.spriteOff;
		}
		else
		{
			this.immagine.sprite = this.spriteOn;
		}
	}
}
