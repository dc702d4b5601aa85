/*
 * Holds the inspector settings and runtime state of a component tied to a ScrollRect and its
 * scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewAutoHide : MonoBehaviour
{
	/// <summary>
	/// Its four values, 0 to 3, are what the serialized stato field stores, shown read-only in the
	/// inspector.
	/// </summary>
	public enum Stato
	{
		Nascosto = 0,
		Visibile = 1,
		StoScomparendo = 2,
		StoComparendo = 3
	}

	// Fields
	public float velocitaComparsa;
	public float velocitaScomparsa;
	public float delayPerNascondere;
	public ScrollRect scrollRect;
	public RectTransform scrollBar;
	public Scrollbar scrollbars;
	public Selectable spritePremuto;
	public float distanzaNascosto;
	private float valoreScrollRect;
	private float oldValoreScrollRect;
	private Vector2 posizioneIniziale;
	[SerializeField]
	[ReadOnly]
	private ScrollViewAutoHide.Stato stato;
}
