namespace CalveNor.TwoPlayers
{
  /// <summary>
  /// Easy is zero, so an unset difficulty defaults to Easy.
  /// </summary>
  public enum Difficolta
  {
    Easy,
    Medium,
    Hard
  }
}
