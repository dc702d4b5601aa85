using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    /// <summary>
    /// Base for all card piles. Subclasses override the virtual members, and the defaults here
    /// accept no card and report false for every pile kind; they keep the cards bottom first,
    /// each spacing below the one under it.
    /// </summary>
    public class Pile : MonoBehaviour
    {
        public List<Card> cards;
        public bool locked;
        public Vector2 spacing;
        public PileRule rule;
        public int baseSortingLayer;
        public bool isOnHand;
        public bool isFoundation;
        public int foundationId = -1;
        [HideInInspector] public float size = 1;
        [HideInInspector] public int cardCount;
        /// <summary>
        /// The card that may be taken from the pile.
        /// </summary>
        [HideInInspector] public CardInfo grabbable;
        [HideInInspector] public List<Card> grabbedCards;

        protected SolitaireController solitaireController => SolitaireController.instance;
        protected SolitaireController controller => SolitaireController.instance;
        public bool isGamepile => IsGamePile();
        public Vector2 localPosition => transform.localPosition;

        protected virtual void Awake()
        {
            cards = new List<Card>();
            grabbedCards = new List<Card>();
        }

        /// <summary>
        /// Deals the pile its share of the controller's deck.
        /// </summary>
        public void Init()
        {
            Setup(solitaireController.InitialCards(this));
        }

        /// <summary>
        /// Replaces the pile's cards with new ones for initialCards, each face up if visible.
        /// </summary>
        public virtual void Setup(List<CardInfo> initialCards = null)
        {
            foreach (Card card in cards) card.DestroyCard();
            cards.Clear();
            if (initialCards == null) return;
            foreach (CardInfo info in initialCards)
            {
                Card card = solitaireController.Instantiate(info, transform);
                card.transform.position = CardPosition(cards.Count);
                Add(card);
                card.SetValues(info, info.visible, this);
            }
        }

        /// <summary>
        /// Takes the card into the pile, on top.
        /// </summary>
        protected void Add(Card card)
        {
            cards.Add(card);
            card.SetPile(this);
            card.transform.SetParent(transform, true);
            card.OffsetSortingLayer(cards.Count);
        }

        protected Vector2 CardPosition(int index)
        {
            return (Vector2)transform.position + new Vector2(spacing.x, -spacing.y) * index;
        }

        public virtual void Insert(List<Card> cards)
        {
            foreach (Card card in cards)
            {
                Vector2 position = CardPosition(this.cards.Count);
                Add(card);
                StartCoroutine(card.PlaceCardRoutine(position));
            }
        }

        /// <summary>
        /// Takes info and every card above it off the pile; the list is top first.
        /// </summary>
        public virtual List<Card> Grab(CardInfo info)
        {
            List<Card> grabbed = new List<Card>();
            for (int i = cards.Count; i > 0; i--)
            {
                grabbed.Add(cards[i - 1]);
                cards.RemoveAt(i - 1);
                if (grabbed[grabbed.Count - 1].info == info || info == null) break;
            }
            grabbedCards = grabbed;
            return grabbed;
        }

        /// <summary>
        /// Puts the pile's own cards back in their places.
        /// </summary>
        public virtual void Return(List<Card> cards)
        {
            foreach (Card card in cards)
            {
                card.transform.SetParent(transform, true);
                card.OffsetSortingLayer(this.cards.IndexOf(card) + 1);
                StartCoroutine(card.PlaceCardRoutine(CardPosition(this.cards.IndexOf(card))));
            }
        }

        public virtual bool CanPlaceHere(CardInfo info) { return false; }
        public virtual bool IsGamePile() { return false; }
        public virtual bool IsBigPile() { return false; }
        public virtual bool IsTargetPile() { return false; }

        /// <summary>
        /// Highlights the card at the pile's end.
        /// </summary>
        public virtual void Highlight(bool state)
        {
            if (cards.Count > 0) cards[cards.Count - 1].Highlight(state);
        }

        /// <summary>
        /// Not virtual, so subclasses cannot override it. Calls through any pile type run this
        /// body, which returns null.
        /// </summary>
        public CardInfo GetPileEnd() { return null; }

        public bool IsEmpty() => cards.Count == 0;
        public int Size() => cards.Count;

        /// <summary>
        /// The card and every card above it, bottom first.
        /// </summary>
        public List<Card> GetCardsOnTop(Card card)
        {
            int index = cards.IndexOf(card);
            return cards.GetRange(index, cards.Count - index);
        }

        /// <summary>
        /// The cards above the first follow it while it is dragged, all above the other cards.
        /// </summary>
        public void MultipleMovingCards(List<Card> movingCards)
        {
            for (int i = 0; i < movingCards.Count; i++)
            {
                movingCards[i].SetSortingLayer(Card.SELECTED + i);
                if (i > 0) movingCards[i].transform.SetParent(movingCards[0].transform, true);
            }
        }

        /// <summary>
        /// The pile's last card not in excluded; null when there is none, or when it is face down
        /// and includeHidden is false.
        /// </summary>
        public Card GetLast(HashSet<CardInfo> excluded = null, bool includeHidden = false)
        {
            Card last = cards.LastOrDefault(c => excluded == null || !excluded.Contains(c.info));
            return last != null && (includeHidden || last.isRevealed) ? last : null;
        }

        /// <summary>
        /// Moves movedCards (a card and those above it) from their pile to destination and scores
        /// the move; with no destination, or their own pile, they go back in place. endCallback
        /// runs after duration.
        /// </summary>
        public void Move(List<Card> movedCards, Pile destination, float duration, Action endCallback = null)
        {
            Pile origin = movedCards[0].currentPile;
            if (destination == null || destination == origin)
            {
                origin.Return(movedCards);
            }
            else
            {
                int index = origin.cards.IndexOf(movedCards[0]);
                bool reveals = origin.IsGamePile() && index > 0 && !origin.cards[index - 1].isRevealed;
                origin.Grab(movedCards[0].info);
                destination.Insert(movedCards);
                if (destination.IsGamePile()) controller.AddToScore(controller.reachGamePile);
                if (destination.IsTargetPile()) controller.AddToScore(controller.reachTargetPile);
                if (reveals) controller.AddToScore(controller.revealCard);
            }
            if (endCallback != null) controller.WaitAndDoAction(duration, endCallback);
        }
    }
}
