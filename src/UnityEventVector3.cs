using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An event that hands over a Vector3, serializable so the Inspector can wire it.
/// </summary>
[System.Serializable]
public class UnityEventVector3 : UnityEvent<Vector3> { }
