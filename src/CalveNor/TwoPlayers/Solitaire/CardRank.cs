namespace CalveNor.TwoPlayers.Solitaire
{
  /// <summary>
  /// A card's rank has the value of its number (CardInfo.rank).
  /// </summary>
  public enum CardRank
  {
    KING = 13
  }
}
