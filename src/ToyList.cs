using System.Collections.Generic;
using CalveNor.Antistress.UI;
using UnityEngine;
using UnityEngine.UI;

public class ToyList : Singleton<ToyList>
{
    public RectTransform gamesTitle;
    /// <summary>
    /// Keyed by toy id; Dictionary.Add throws on duplicate or null keys.
    /// </summary>
    private Dictionary<string, ToyListItem> toyListItemsByToyId;

    public override void Awake() { }

    internal void UpdateAllFavorites() { }

    public void ScrollToGames() { }
}
