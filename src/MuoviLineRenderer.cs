/*
 * Moves this object and all its child transforms to the linked LineRenderer's position plus
 * offset, from an inspector button.
 */
using UnityEngine;

public class MuoviLineRenderer : MonoBehaviour
{
	public Vector3 offset;
	public LineRenderer lineRenderer;
	[SerializeField][ButtonInspector("Muovi")] private bool inspector_bottone_11;
	public void Muovi()
	{
		foreach (Transform trans in transform.GetComponentsInChildren<Transform>())
		{
			trans.position = lineRenderer.gameObject.transform.position + offset;
		}
	}
	
	private void Reset()
	{
		lineRenderer = GetComponent<LineRenderer>();
	}
}
