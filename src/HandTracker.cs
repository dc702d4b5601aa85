using CalveNor.Shared.Utils;
using UnityEngine;

/// <summary>
/// Follows the user's hand over the toy: here the finger on the screen (the mouse as finger 0),
/// as InputUtil reads it.
/// </summary>
public class HandTracker : MonoBehaviour
{
    /// <summary>True while a finger is on the screen, also on the frame it lifts.</summary>
    public bool CanSeeHand()
    {
        return InputUtil.touches.Length > 0;
    }

    /// <summary>True while the finger presses, false on the frame it lifts.</summary>
    public bool IsTouching()
    {
        Touch[] tocchi = InputUtil.touches;
        return tocchi.Length > 0 && tocchi[0].phase != TouchPhase.Ended && tocchi[0].phase != TouchPhase.Canceled;
    }

    /// <summary>The finger's position on the screen, in pixels.</summary>
    public Vector3 GetPosition()
    {
        Touch[] tocchi = InputUtil.touches;
        return tocchi.Length > 0 ? (Vector3)tocchi[0].position : Vector3.zero;
    }
}
