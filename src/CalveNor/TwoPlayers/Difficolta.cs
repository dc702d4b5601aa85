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

  public static class DifficoltaExtensions
  {
    /// <summary>
    /// Un valore a caso nell'intervallo (x minimo, y massimo) della difficoltà.
    /// </summary>
    public static float PrendiValoreInROM(this Difficolta difficolta, UnityEngine.Vector2 intervallo)
    {
      return UnityEngine.Random.Range(intervallo.x, intervallo.y);
    }
  }
}
