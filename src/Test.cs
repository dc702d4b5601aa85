/*
 * Tracks whether the pointer went down on this object: isClicked turns on with a press and off
 * when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class Test : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
	public void OnPointerDown(PointerEventData data)
	{
		this.isClicked = true;
	}

	public void OnPointerEnter(PointerEventData data)
	{
	}

	public void OnPointerExit(PointerEventData data)
	{
		this.isClicked = false;
	}

	private bool isClicked;
}
