using UnityEngine;

/// <summary>
/// A touch trigger that a toy switches on when it is done: isActive 2 lets it take touches.
/// </summary>
public class trueAlphaClick : MonoBehaviour
{
	public int isActive;
}
