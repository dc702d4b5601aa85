using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    /// <summary>
    /// Base for all card piles. Subclasses override the virtual members, and the defaults here
    /// accept no card, grab nothing and report false for every pile kind.
    /// </summary>
    public class Pile : MonoBehaviour
    {
        public List<CardInfo> cards;
        public bool locked;

        protected virtual void Awake() { }
        public virtual void Setup(List<CardInfo> initialCards = null) { }
        public virtual void Insert(List<Card> cards) { }
        public virtual List<Card> Grab(CardInfo info) { return null; }
        public virtual void Return(List<Card> cards) { }
        public virtual bool CanPlaceHere(CardInfo info) { return false; }
        public virtual bool IsGamePile() { return false; }
        public virtual bool IsBigPile() { return false; }
        public virtual bool IsTargetPile() { return false; }
        public virtual void Highlight(bool state) { }
        /// <summary>
        /// Not virtual, so subclasses cannot override it. Calls through any pile type run this
        /// body, which returns null.
        /// </summary>
        public CardInfo GetPileEnd() { return null; }
    }
}
