using UnityEngine;

/// <summary>
/// The timer bar of the puzzle game's screen; the finished puzzle slides it away.
/// </summary>
public class ProgressBar : MonoBehaviour
{
}
