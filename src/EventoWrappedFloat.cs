/// <summary>
/// An EventoWrapped that hands over a float, serializable so the Inspector can wire it.
/// </summary>
[System.Serializable]
public class EventoWrappedFloat : EventoWrapped<float> { }
