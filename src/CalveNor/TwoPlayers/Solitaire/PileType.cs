namespace CalveNor.TwoPlayers.Solitaire
{
  /// <summary>
  /// The pile SolitaireController.Insert puts a card in.
  /// </summary>
  public enum PileType
  {
    BIG
  }
}
