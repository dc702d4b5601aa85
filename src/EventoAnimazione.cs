using UnityEngine;
using UnityEngine.Events;
using NaughtyAttributes;

[System.Serializable]
public class EventoAnimazione {
    /// <summary>
    /// Attribute arguments must be compile-time constants, so this tooltip is a const.
    /// </summary>
    [Tooltip(Utilita.Animazione.ToolTipPercentualeProgresso)]
    [RangeStackable("Eventi Animazione")]
    public float percentualeProgresso;

    public UnityEvent evento;
}
