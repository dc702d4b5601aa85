using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Special pile with grabbable top 5 cards, used in game as draw pile.
/// </summary>
namespace CalveNor.TwoPlayers.Solitaire
{
    /// <summary>
    /// Draw pile whose top cards are fanned across fixed slot transforms; only one card at a time
    /// is marked grabbable.
    /// </summary>
    public class BigPile : Pile
    {
        public Vector2Int window;
        [SerializeField] private Transform[] cardPositions;
        [SerializeField] private GameObject normalSprite;
        [SerializeField] private GameObject restartSprite;
        public Dictionary<CardInfo, IEnumerator> runningRoutines;

        /// <summary>
        /// Recreate every visible card, in case of rebuilding deck.
        /// </summary>
        public override void Setup([Optional] List<CardInfo> initialCards)
        {
            DestroyCards();
            base.Setup(initialCards);

            // Counted from the cards dealt, so a missing list leaves the pile empty.
            cardCount = cards.Count;
            SpawnCards();

            // With no cards left, the restart sprite replaces the normal one so the empty pile
            // reads as a restart button.
            normalSprite.SetActive(cardCount > 0);
            restartSprite.SetActive(cardCount == 0);

            // Cleared so no stale card stays grabbable after a rebuild.
            grabbable = null;
        }

        public override bool IsBigPile()
        {
            return true;
        }

        /// <summary>
        /// Spawns 3 cards -> adjust variables when adding more visible spots.
        /// </summary>
        private void OnMouseDown()
        {
            // Clicks only act on an empty pile; a non-empty pile is handled through its cards.
            if (cardCount == 0)
                SpawnCards();
        }

        /// <summary>
        /// Update card positions for remaining cards.
        /// </summary>
        private void SpawnCards(bool removedCard = false)
        {
            List<Card> temp = new List<Card>();

            // Recreate scuffed ugly list output
            if (removedCard)
            {
                // Keeps only cards still sitting exactly on one of the slot positions, so the list
                // order follows the card order, not the slot order.
                for (int i = 0; i < cardCount; i++)
                {
                    for (int j = 0; j < cardPositions.Length; j++)
                    {
                        if (cards[i].transform.localPosition == cardPositions[j].localPosition)
                            temp.Add(cards[i]);
                    }
                }

                // The rebuilt list then goes through the grabbable, interactable and lifting
                // updates below.
                cards = temp;
            }

            if (cardCount >= 1)
            {
                // Second top card interactable? -> make clickable
                if (cards.Count > 1)
                {
                    // Index 1 is made clickable but not grabbable.
                    cards[1].interactable = true;
                }

                // First top card interactable? -> make grababble
                if (cards.Count >= 3)
                {
                    // Only index 2 becomes grabbable, so with fewer than three cards nothing is
                    // grabbable.
                    grabbable = cards[2].info;
                    cards[2].grabbable = true;
                    cards[2].interactable = true;
                }
            }

            // handle lifting cards and making them visible
            for (int i = 0; i < 5; i++)
            {
                // Only the first three indices are handled; raising this limit also needs more
                // entries in cardPositions, since index i uses slot i + 2.
                if (i >= 3)
                    continue;

                //after the top -> lift & interactable
                if (cards.Count - 2 >= i && cards.Count != 0)
                    cards[i].transform.localPosition = cardPositions[i + 2].localPosition;
            }
        }

        /// <summary>
        /// Delay between InternalAdd calls.
        /// </summary>
        private IEnumerator WaitCoroutines(List<IEnumerator> routines)
        {
            foreach (IEnumerator routine in routines)
            {
                // Stored on the controller so other routines can wait for the running placement.
                solitaireController.currentCoroutine = StartCoroutine(routine);

                yield return solitaireController.currentCoroutine;

                // A 0.05 second gap between cards, so a batch of n cards adds n * 0.05 seconds,
                // for example 0.5 seconds for 10.
                yield return new WaitForSeconds(0.05f);
            }

            // The count is synced only after every routine has finished.
            cardCount = cards.Count;

            controller.TryEndAnimation();
        }

        #region Destroy & Update

        private void DestroyCards()
        {
            foreach (var card in cards)
                card.GetComponent<ObjectPooler>().Return();

            cards.Clear();
            cardCount = 0;
        }

        private IEnumerator DestroyCardsRoutine()
        {
            var routines = new List<IEnumerator>();

            foreach (var card in cards)
            {
                // The insert routine is wrapped by the placement routine, so it runs as part of
                // the card's move animation.
                var routine = controller.Insert(PileType.BIG, card.info);

                routine = card.PlaceCardRoutine(transform.position, true, routine);
                routines.Add(routine);
            }

            // The list is cleared before the animations run, so the pile reads as empty while they
            // play.
            cards.Clear();

            yield return StartCoroutine(WaitCoroutines(routines));

            cardCount = 0;
        }

        public void UpdateAfterRemoval()
        {
            SpawnCards(true);
        }

        #endregion

        #region Grab / Return Cards

        /// <summary>
        /// Puts a card dropped nowhere back in its place on the pile.
        /// </summary>
        public override void Return(List<Card> cards)
        {
            base.Return(cards);
        }

        /// <summary>
        /// Currently unused.
        /// </summary>
        private IEnumerator ReturnRoutine(List<Card> cards)
        {
            var routines = new List<IEnumerator>();

            foreach (var card in cards)
            {
                Card returnCard = null;

                foreach (var item in grabbedCards)
                {
                    if (item.info == card.info)
                        returnCard = item;
                }

                Vector2 pos = new Vector2(returnCard.transform.localPosition.x,
                                          transform.localPosition.y - ((cardCount - 1) * 0.3f));

                if (returnCard.transform.localPosition.y < transform.localPosition.y)
                    pos.y -= 2;

                var routine = returnCard.PlaceCardRoutine(pos);
                routines.Add(routine);
            }
            yield return null;
        }

        /// <summary>
        /// Grab cards using CardInfo param instead of Card prefab.
        /// </summary>
        public override List<Card> Grab(CardInfo info)
        {
            List<Card> list = new List<Card>();

            // Walks from the top down; cards above the grabbed one are taken off too.
            for (int i = cards.Count; i > 0; i--)
            {
                if (cards[i - 1].info == info)
                {
                    list.Add(cards[i - 1]);
                    cards.RemoveAt(i - 1);
                    // Only set when a match is found, so a miss leaves the earlier grabbedCards in
                    // place.
                    grabbedCards = list;
                    break;
                }
                else
                {
                    list.Add(cards[i - 1]);
                    cards.RemoveAt(i - 1);
                }
            }

            return list;
        }

        #endregion
    }

}
