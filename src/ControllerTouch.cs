using CalveNor.Shared.Utils;
using UnityEngine;

/// <summary>
/// Answers about the fingers on the screen for a toy's touchable.
/// </summary>
public class ControllerTouch : MonoBehaviour
{
	/// <summary>
	/// Whether the finger idTocco is still on the screen (the mouse is finger 0).
	/// </summary>
	public bool StaStringendoTocco(int idTocco)
	{
		return System.Array.Exists(InputUtil.touches, t => t.fingerId == idTocco && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
	}
}
