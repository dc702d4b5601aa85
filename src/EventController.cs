using System;

/// <summary>
/// Another game's events: the special objectives the toys reach.
/// </summary>
public static class EventController
{
    public static event Action onSvitatoObiettivoSpeciale;

    /// <summary>The special screw has been unscrewed.</summary>
    public static void svitatoObiettivoSpeciale()
    {
        onSvitatoObiettivoSpeciale?.Invoke();
    }
}
