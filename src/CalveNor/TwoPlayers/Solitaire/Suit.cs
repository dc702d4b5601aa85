/*
 * The four card suits, with implicit values 0 to 3.
 */
namespace CalveNor.TwoPlayers.Solitaire
{
  public enum Suit
  {
    HEARTS,
    DIAMONDS,
    CLUBS,
    SPADES
  }
}
