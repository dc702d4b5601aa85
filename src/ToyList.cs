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

    /// <summary>
    /// Keys the list's items by their toy id and shows their favourite stars.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        toyListItemsByToyId = new Dictionary<string, ToyListItem>();
        foreach (var item in GetComponentsInChildren<ToyListItem>(true))
            toyListItemsByToyId.Add(item.toyId, item);
        UpdateAllFavorites();
    }

    internal void UpdateAllFavorites()
    {
        foreach (var item in toyListItemsByToyId.Values)
            item.UpdateState();
    }

    /// <summary>
    /// Scrolls the list so that the games' title is at the top.
    /// </summary>
    public void ScrollToGames()
    {
        var content = GetComponentInParent<ScrollRect>().content;
        content.anchoredPosition = new Vector2(content.anchoredPosition.x, -gamesTitle.anchoredPosition.y);
    }
}
