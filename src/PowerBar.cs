using UnityEngine;

/// <summary>
/// The power bar of the puzzle game's screen: its first child is the power shown, its second the
/// attack button; the finished puzzle fades both out.
/// </summary>
public class PowerBar : MonoBehaviour
{
}
