/*
 * Player enum; ROSSO is explicitly 1, so the default value 0 names no member.
 */
namespace CalveNor.TwoPlayers
{
  public enum Giocatore
  {
    ROSSO = 1
  }
}
