using UnityEngine;

namespace CalveNor.Shared.Views
{
    /// <summary>
    /// Another game's currency counters (coins, energy, tickets, puzzle keys, dungeon keys): a popup
    /// names the ones it shows by their type.
    /// </summary>
    internal class CoinCounterView : MonoBehaviour { }
    internal class EnergyCounterView : MonoBehaviour { }
    internal class TicketCounterView : MonoBehaviour { }
    internal class KeyPuzzleCounterView : MonoBehaviour { }
    internal class EventDungeonKeyCounterView : MonoBehaviour { }
}
