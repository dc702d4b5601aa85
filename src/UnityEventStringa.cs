using UnityEngine.Events;

/// <summary>
/// An event that hands over a string, serializable so the Inspector can wire it.
/// </summary>
[System.Serializable]
public class UnityEventStringa : UnityEvent<string> { }
