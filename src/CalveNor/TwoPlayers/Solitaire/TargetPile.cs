using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    public class TargetPile : Pile
    {
        /// <summary>
        /// The one suit this pile is built for.
        /// </summary>
        public Suit suit;
        public SpriteRenderer background;
        public Color defaultColor;
        public Color highlightColor;

        public override void Setup(List<CardInfo> initialCards = null) { }
        public override void Insert(List<Card> cards) { }
        /// <summary>
        /// Returns an IEnumerator, so its body only advances when started as a coroutine. Callers
        /// that omit playSound get true.
        /// </summary>
        private System.Collections.IEnumerator InsertRoutine(List<Card> cards, bool playSound = true) { return null; }
        public override bool CanPlaceHere(CardInfo info) { return false; }
        /// <summary>
        /// The background switches between defaultColor and highlightColor.
        /// </summary>
        public override void Highlight(bool state) { }
        public override bool IsTargetPile() { return false; }
        public override void Return(List<Card> cards) { }
        public override List<Card> Grab(CardInfo info) { return null; }
    }
}
