using UnityEngine.Events;

/// <summary>
/// A gesture's slot in the Inspector, handing EasyTouch's Gesture to its listeners.
/// </summary>
[System.Serializable]
public class EventoGesture : UnityEvent<Gesture> { }
