/*
 * Single-player end-of-game results: win, lose or game over.
 */
namespace CalveNor.TwoPlayers.Models
{
  public enum GameFinishedState
  {
    SINGLE_WIN,
    SINGLE_LOSE,
    SINGLE_GAME_OVER
  }
}
