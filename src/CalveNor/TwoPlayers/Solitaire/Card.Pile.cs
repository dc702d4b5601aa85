using System.Collections;
using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    /// <summary>
    /// The card's part that its piles and the controller use: creation, flipping, placing and the
    /// placement rule.
    /// </summary>
    public partial class Card
    {
        /// <summary>
        /// Set by the big pile on the one card that may be taken from it.
        /// </summary>
        public bool grabbable;
        public bool interactable;

        public Pile Pile => currentPile;

        /// <summary>
        /// Called by SolitaireController.Instantiate once info is set.
        /// </summary>
        public void Init()
        {
            name = info.ToString();
        }

        /// <summary>
        /// Redraws the card for info, keeping its side and pile.
        /// </summary>
        public void Initialize(CardInfo info)
        {
            SetValues(info, isRevealed, currentPile);
        }

        /// <summary>
        /// Turns the card face up.
        /// </summary>
        public void Flip()
        {
            if (!isRevealed) Reveal();
        }

        public void DestroyCard()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Moves the card to position in the controller's moveDuration, then runs then.
        /// </summary>
        public IEnumerator PlaceCardRoutine(Vector2 position, bool local = false, IEnumerator then = null)
        {
            yield return MoveRoutine(position, SolitaireController.instance.moveDuration, local);
            if (then != null) yield return then;
        }

        /// <summary>
        /// Whether this card may go on below: on a target pile (sameSuit) the same suit and one
        /// higher, on a game pile the opposite colour and one lower. With onlyRevealed a face-down
        /// card takes nothing.
        /// </summary>
        public bool CanPlaceOnTopOf(Card below, bool sameSuit, bool onlyRevealed)
        {
            if (onlyRevealed && !below.isRevealed) return false;
            return sameSuit ? below.info.suit == info.suit && below.info.number == info.number - 1
                            : OppositeSuit(below.info.suit, info.suit) && below.info.number == info.number + 1;
        }
    }
}
