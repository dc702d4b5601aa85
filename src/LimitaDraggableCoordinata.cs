/*
 * Component holding a minimum and a maximum coordinate, plus Draggable, Touchable and target
 * Transform references, with a FixedUpdate physics-step callback.
 */
using UnityEngine;
using UnityEngine.Events;

public class LimitaDraggableCoordinata : MonoBehaviour
{
	public float coordinataMassima;

	public float coordinataMinima;

	public Draggable draggable;

	public Touchable touchable;

	public Transform target;

	private void FixedUpdate()
	{
	}
}
