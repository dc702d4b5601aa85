using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An event that hands over a Transform, serializable so the Inspector can wire it.
/// </summary>
[System.Serializable]
public class UnityEventTransform : UnityEvent<Transform> { }
