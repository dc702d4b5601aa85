using UnityEngine;
using UnityEngine.Events;
using NaughtyAttributes;

[System.Serializable]
public class EventoAnimazione {
    /// <summary>
    /// The point of the animation, 0 to 1, at which evento is invoked.
    /// </summary>
    [Tooltip("Percentuale di progresso dell'animazione alla quale invocare l'evento")]
    [RangeStackable("Eventi Animazione")]
    public float percentualeProgresso;

    public UnityEvent evento;

    private float percentualePrecedente;

    /// <summary>
    /// Called with the animation's progress every frame: invokes evento when the progress passes
    /// percentualeProgresso, going forward or wrapping round from the end to the start.
    /// </summary>
    public void InvocaEvento(float percentuale)
    {
        bool superato = percentuale < percentualePrecedente
            ? percentuale >= percentualeProgresso || percentualePrecedente < percentualeProgresso
            : percentualePrecedente < percentualeProgresso && percentuale >= percentualeProgresso;
        percentualePrecedente = percentuale;
        if (superato)
            evento?.Invoke();
    }
}
