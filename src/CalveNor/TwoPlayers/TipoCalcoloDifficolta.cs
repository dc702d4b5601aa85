/*
 * Difficulty calculation modes; Nessuno has value 0 and so is the default.
 */
namespace CalveNor.TwoPlayers
{
  public enum TipoCalcoloDifficolta
  {
    Nessuno,
    Elastico,
    Casuale
  }
}
