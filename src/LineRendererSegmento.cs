/*
 * Component linking a LineRenderer to start and end Transforms, with a resolution and the previous
 * positions of both ends stored as fields.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// LateUpdate also runs in the editor outside Play mode, not only in the game.
/// </summary>
[ExecuteInEditMode]
public class LineRendererSegmento : MonoBehaviour
{
	/// <summary>
	/// The Inspector shows an integer slider limited to 0–100.
	/// </summary>
	[Header("Range")]
	[Range(0f, 100f)]
	public int risoluzione;

	[Header("Internal link")]
	public LineRenderer lineRenderer;

	public Transform inizio;

	public Transform fine;

	public Vector3 posizioneInizioOld;

	public Vector3 posizioneFineOld;

	private void LateUpdate()
	{
	}

	private bool HaReferences()
	{
		return false;
	}

	private void Reset()
	{
	}
}
