/*
 * On Awake, swaps the Image's sprite for spriteCinese when the language chosen in GameManager
 * equals lingua; Reset, which the editor runs when the component is added or reset, fills immagine
 * from the required Image.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TraduciImmagine : MonoBehaviour
{
	public Sprite spriteCinese;
	public Image immagine;
	public SystemLanguage lingua;
	[SerializeField]
	[EnableIf("IsPlaying")]
	[ButtonInspector]
	private bool inspector_bottone_16;

	private bool IsPlaying()
	{
		return Application.isPlaying;
	}

	private void Awake()
	{
		this.Traduci();
	}

	private void Traduci()
	{
		GameManager instance = GameManager.Instance;
		if (instance.linguaScelta == this.lingua)
		{
			this.immagine.sprite = this.spriteCinese;
		}
	}

	private void Reset()
	{
		this.immagine = base.GetComponent<Image>();
	}
}
