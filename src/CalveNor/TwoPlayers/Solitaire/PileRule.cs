namespace CalveNor.TwoPlayers.Solitaire
{
  /// <summary>
  /// What an empty game pile takes: any card, or only a king.
  /// </summary>
  public enum PileRule
  {
    ANY,
    KING
  }
}
