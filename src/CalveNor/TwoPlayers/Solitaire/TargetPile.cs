/*
 * Builds a foundation pile for one suit: it accepts a card only when it is the next number of that
 * suit, animates inserted cards one at a time with a sound for each, and highlights by recoloring
 * its background instead of a card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    public class TargetPile : Pile
    {
        public Suit suit;
        public SpriteRenderer background;
        public Color defaultColor;
        public Color highlightColor;

        public override void Setup(List<CardInfo> initialCards = null) { base.Setup(initialCards); }
        public override void Insert(List<Card> cards) { StartCoroutine(InsertRoutine(cards)); }
        private System.Collections.IEnumerator InsertRoutine(List<Card> cards, bool playSound = true)
        {
            foreach (Card card in cards)
            {
                // The slot is read before Add grows the list, so on a pile holding two cards the
                // next card goes to index 2, two spacings from the pile's origin.
                Vector2 position = CardPosition(this.cards.Count);
                Add(card);
                if (playSound) AudioManager.Instance.Play(solitaireController.moveToTargetSound);
                // Waiting on each placement makes several inserted cards land one after another.
                yield return card.PlaceCardRoutine(position);
            }
        }
        /// <summary>
        /// Takes the next card of its suit, from the ace up.
        /// </summary>
        public override bool CanPlaceHere(CardInfo info) { return info.suit == suit && info.number == cards.Count + 1; }
        /// <summary>
        /// Only the background changes, so highlighting also shows on an empty pile, where the base
        /// version does nothing.
        /// </summary>
        public override void Highlight(bool state) { background.color = state ? highlightColor : defaultColor; }
        public override bool IsTargetPile() { return true; }
        public override void Return(List<Card> cards) { base.Return(cards); }
        public override List<Card> Grab(CardInfo info) { return base.Grab(info); }
        /// <summary>
        /// Holds its whole suit.
        /// </summary>
        public bool IsFilled() { return cards.Count == 13; }
    }
}
