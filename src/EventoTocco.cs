using UnityEngine.Events;

/// <summary>
/// A touch phase's slot in the Inspector: the scene wires the toys' OnPress(Tocco), OnKeep(Tocco), ... to it.
/// </summary>
[System.Serializable]
public class EventoTocco : UnityEvent<Tocco> { }
