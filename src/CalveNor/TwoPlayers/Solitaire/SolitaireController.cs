/*
 * Runs a card solitaire table: it shuffles 52 cards, starts the piles in stages, keeps a map from
 * each CardInfo to the Card object that shows it, and picks where a card can go, both for a drag
 * and for an automatic move. Inizializza must run first, because it creates the card map before
 * InitCards starts the deal. Update, PileUnderPointer and ResetHighlight share activeCard,
 * highlightedPile and _dropped to follow a drag until the mouse button is released. Sounds, the
 * score total and the win particle routine are also driven from here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    public class SolitaireController : ControllerLivello
    {
        public static SolitaireController instance;

        public Camera myCamera;

        [Header("Prefabs")]
        public GameObject cardPrefab;

        [SerializeField]
        [Header("Piles")]
        private BigPile bigPile;

        public GamePile[] gamePiles;

        public TargetPile[] targetPiles;

        public Sprite[] numberSprites;

        public Sprite[] suitSprites;

        public GameObject winParticle;

        [Header("Layout")]
        public float verticalDistance;

        public float hiddenDistance;

        public Vector2 targetPileDistance;

        [Tooltip("The visual position correction when higlighting a card or group of cards. Main use is the prevention of mouse & card pos mismatch.")]
        public float verticalOffset;

        [Tooltip("The visual position correction when higlighting a card or group of cards. Main use is the prevention of mouse & card pos mismatch.")]
        public float horizontalDistance;

        public Color redColor;

        public Color blackColor;

        [Header("Animation")]
        public float moveDuration;

        public float bigPileDuration;

        public float bigPileReturnDuration;

        public AnimationCurve accelerationCurve;

        public float winAnimationDelay;

        [Header("Score")]
        public int reachGamePile;

        public int reachTargetPile;

        public int revealCard;

        public int[] resetBigPile;

        public int score;

        [Header("Audio")]
        public AudioClip moveCardSound;

        public AudioClip flipCardSound;

        public AudioClip moveToTargetSound;

        public AudioClip returnToBigPileSound;

        public AudioClip winGameSound;

        public float[] pitches;

        public Dictionary<CardInfo, Card> cardObjects;

        public bool isEnding;

        [Header("Other piles")]
        public Pile waterPile;

        public Pile penaltyPile;

        /// <summary>
        /// The deck still to be played is the big pile.
        /// </summary>
        public Pile deck => bigPile;

        [Header("Drag")]
        [ReadOnly] public Card activeCard;

        /// <summary>
        /// The pile under the pointer that takes the dragged activeCard, highlighted.
        /// </summary>
        [ReadOnly] public Pile highlightedPile;

        [ReadOnly] public bool _dropped;

        [ReadOnly] public bool erase;

        /// <summary>
        /// The card placement running now, which a pile's flip waits for.
        /// </summary>
        public Coroutine currentCoroutine;

        /// <summary>
        /// The 52 cards in the order they are dealt: game pile i takes i + 1, the big pile the rest.
        /// </summary>
        private List<CardInfo> shuffledDeck;

        private void Awake()
        {
            // The last controller to wake becomes the one reached through the static instance.
            SolitaireController.instance = this;
        }

        private void OnDestroy()
        {
            SolitaireController.instance = null;
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Inizializza()
        {
            base.Inizializza();
            // The map is created before InitCards, so every Instantiate call made while the piles
            // start up has somewhere to register its card.
            this.cardObjects = new Dictionary<CardInfo, Card>();
            this.InitCards();
        }

        /// <summary>
        /// While activeCard is dragged, highlights the pile under the pointer that takes it; on
        /// release marks the drop.
        /// </summary>
        private void Update()
        {
            if (activeCard == null) return;
            // Every highlight is cleared each frame and then worked out again, so a pile the
            // pointer has left does not stay lit.
            ResetHighlight();
            highlightedPile = PileUnderPointer();
            if (Input.GetMouseButtonUp(0))
            {
                // highlightedPile is not cleared on release, so it still holds the pile found in
                // the frame the button went up.
                _dropped = true;
                activeCard = null;
            }
            else if (highlightedPile != null) highlightedPile.Highlight(true);
        }

        private Pile PileUnderPointer()
        {
            // The world point is narrowed to a Vector2, which drops z, for the 2D overlap test.
            Vector2 point = myCamera.ScreenToWorldPoint(Input.mousePosition);
            foreach (Collider2D hit in Physics2D.OverlapPointAll(point))
            {
                Card card = hit.GetComponent<Card>();
                // A hit on a card counts as a hit on that card's pile, so a drop on a stacked card
                // finds the pile beneath it.
                Pile pile = card != null ? card.currentPile : hit.GetComponent<Pile>();
                // The first overlapping pile that is not the dragged card's own pile and accepts
                // the card wins. The order follows the hits returned by OverlapPointAll.
                if (pile != null && pile != activeCard.currentPile && pile.CanPlaceHere(activeCard.info)) return pile;
            }
            return null;
        }

        public void InitCards()
        {
            // n runs from 0 to 51: the number is n % 13 + 1 and the suit is n / 13. For example, n
            // = 27 gives number 2 of suit 2. Sorting on a fresh random key for each card shuffles
            // the deck.
            shuffledDeck = Enumerable.Range(0, 52).Select(n => new CardInfo { number = n % 13 + 1, suit = (Suit)(n / 13) })
                .OrderBy(x => UnityEngine.Random.value).ToList();
            base.StartCoroutine(this.InitCardsRoutine());
        }

        /// <summary>
        /// The pile's share of the deck: game pile i takes i + 1 cards, the big pile the rest,
        /// the others none.
        /// </summary>
        public List<CardInfo> InitialCards(Pile pile)
        {
            int i = Array.IndexOf(gamePiles, pile);
            // The triangular sum of the game pile sizes. With seven game piles that is 28 cards
            // dealt to them, which leaves 24 for the big pile.
            int dealt = gamePiles.Length * (gamePiles.Length + 1) / 2;
            // Game pile i starts at index i(i+1)/2. For i = 3 that is the range from 6 to 9, four
            // cards.
            if (i >= 0) return shuffledDeck.GetRange(i * (i + 1) / 2, i + 1);
            return pile.IsBigPile() ? shuffledDeck.GetRange(dealt, shuffledDeck.Count - dealt) : new List<CardInfo>();
        }

        private IEnumerator InitCardsRoutine()
        {
            // The game piles and the big pile start after 0.25 s, and the target piles start a
            // further second later.
            yield return new WaitForSeconds(0.25f);
            foreach (GamePile pile in this.gamePiles)
            {
                pile.Init();
            }
            UpdateBigPile();
            yield return new WaitForSeconds(1f);
            foreach (TargetPile pile2 in this.targetPiles)
            {
                pile2.Init();
            }
            yield break;
        }

        public Card Instantiate(CardInfo info, Transform parent)
        {
            Card card = UnityEngine.Object.Instantiate<GameObject>(this.cardPrefab, parent).GetComponent<Card>();
            card.info = info;
            card.Init();
            // Indexing with the same info again replaces the stored reference, and the earlier
            // object is not destroyed.
            this.cardObjects[info] = card;
            return card;
        }

        public Card GetCard(CardInfo info)
        {
            Card result;
            // An info with no card object registered gives null.
            if (!this.cardObjects.ContainsKey(info))
            {
                result = null;
            }
            else
            {
                result = this.cardObjects[info];
            }
            return result;
        }

        public void Destroy(CardInfo info, bool onlyReference = false)
        {
            if (this.cardObjects.ContainsKey(info))
            {
                // With onlyReference set, the entry leaves the map but the card object stays in
                // the scene. An info that is not in the map does nothing.
                if (!onlyReference)
                {
                    this.cardObjects[info].DestroyCard();
                }
                this.cardObjects.Remove(info);
            }
        }

        public void AddToScore(int value)
        {
            // The value is added as given, with no bound, so a negative value lowers the score.
            this.score += value;
        }

        public void UpdateBigPile()
        {
            this.bigPile.Init();
        }

        /// <summary>
        /// Puts the card of info in the pile of that type.
        /// </summary>
        public IEnumerator Insert(PileType type, CardInfo info)
        {
            Card card = GetCard(info);
            // The card is appended to the big pile's list and then told which pile it now belongs
            // to.
            bigPile.cards.Add(card);
            card.SetPile(bigPile);
            yield break;
        }

        /// <summary>
        /// Plays effect i: 0 move, 1 return, 2 flip, 3 win, 4 move to a target pile.
        /// </summary>
        public void PlayEffect(int i)
        {
            // The index selects from this five-clip array, so only 0 to 4 are valid.
            AudioManager.Instance.Play(new[] { moveCardSound, returnToBigPileSound, flipCardSound, winGameSound, moveToTargetSound }[i]);
        }

        /// <summary>
        /// A tap that moves nothing: the return sound.
        /// </summary>
        public void NoMove()
        {
            PlayEffect(1);
        }

        /// <summary>
        /// True only while a card is being dragged.
        /// </summary>
        public bool CanErase() => activeCard != null;

        public void ToggleErase()
        {
            erase = !erase;
        }

        public TargetPile GetPossibleTargetPile(CardInfo info)
        {
            // Returns the first target pile whose suit matches, or null if none does.
            return this.targetPiles.FirstOrDefault((TargetPile x) => x.suit == info.suit);
        }

        public Action<List<Card>> GetFirstAvailablePosition(Card origin, HashSet<CardInfo> excluded)
        {
            // The pile, its last card that is not excluded, and the target pile are all looked up
            // now. The returned delegate works on these results when it is called later.
            Pile pile = GetAvailablePile(origin, true);
            Card card = pile != null ? pile.GetLast(excluded) : null;
            TargetPile targetPile = GetPossibleTargetPile(origin.info);
            return delegate (List<Card> a)
            {
                // If no card accepts the move, the cards go to the suit's target pile. Failing
                // that, they go to the big pile.
                if (card == null)
                {
                    if (targetPile != null)
                    {
                        targetPile.Insert(a);
                    }
                    else
                    {
                        bigPile.Insert(a);
                    }
                }
                else
                {
                    // The cards are handed to the pile of the found card, through card.Pile.
                    card.Pile.Insert(a);
                }
            };
        }

        public Pile GetAvailablePile(Card card, bool draggingMultipleCards = false)
        {
            Pile result;
            // An ace can only go to the target pile of its suit. That pile may be null if no
            // target pile has the suit.
            if (card.info.number == 1)
            {
                result = GetPossibleTargetPile(card.info);
            }
            else
            {
                result = gamePiles.FirstOrDefault(delegate (GamePile x)
                {
                    // A game pile with no last card is never chosen here, because cardBelow is
                    // null for it.
                    Card cardBelow = x.GetLast(null, false);
                    return cardBelow != null && card.CanPlaceOnTopOf(cardBelow, false, true);
                });
            }
            return result;
        }

        public void ResetHighlight()
        {
            GamePile[] array = gamePiles;
            for (int i = 0; i < array.Length; i++)
            {
                array[i].Highlight(false);
            }
            TargetPile[] array2 = targetPiles;
            for (int i = 0; i < array2.Length; i++)
            {
                array2[i].Highlight(false);
            }
            bigPile.Highlight(false);
        }

        public void UpdateUnrevealedCards()
        {
            GamePile[] array = gamePiles;
            for (int i = 0; i < array.Length; i++)
            {
                // Each game pile is asked to reveal its end card. Whether it does is left to the
                // pile.
                array[i].TryRevealPileEnd();
            }
        }

        public void TryEndAnimation()
        {
            // Win condition: the big pile is empty and every target pile is filled.
            // isEnding keeps the routine from starting twice.
            if (!isEnding && bigPile.IsEmpty() && Array.TrueForAll(targetPiles, (TargetPile x) => x.IsFilled()))
            {
                StartCoroutine(EndAnimationRoutine());
            }
        }

        private IEnumerator EndAnimationRoutine()
        {
            // isEnding is set before the first wait and is not reset here, so TryEndAnimation
            // cannot start the routine again.
            isEnding = true;
            yield return new WaitForSeconds(winAnimationDelay);
            for (int i = 0; i < 200; i++)
            {
                float travel = UnityEngine.Random.Range(1f, 10f);
                // The spawn position is scaled by 0.45, so x ranges from -13.5 to 13.5 and y from
                // -6.75 to 6.75, with a random turn about z.
                GameObject particle = UnityEngine.Object.Instantiate<GameObject>(winParticle, new Vector3(UnityEngine.Random.Range(-30f, 30f), UnityEngine.Random.Range(-15f, 15f), 0f) * 0.45f, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
                particle.SetActive(true);
                // The integer Range excludes its upper bound, so the sprite index runs from 0 to
                // 12.
                particle.GetComponent<SpriteRenderer>().sprite = numberSprites[UnityEngine.Random.Range(0, 13)];
                // The integer range 0..2 yields 0 or 1, so about half the particles are red.
                particle.GetComponent<SpriteRenderer>().color = (UnityEngine.Random.Range(0, 2) == 0) ? redColor : blackColor;
                float gap = UnityEngine.Random.Range(2f, 10f);

                // The wait is 2/30 to 10/30 s, so the 200 particles take about 40 s on average.
                // Each particle stays still during this wait and for the 0.3 s delay that follows,
                // because its move is set up only after the wait.
                yield return new WaitForSeconds(gap / 30f);
                // The relative move goes travel*1..1.5 right and travel*2..3 down. For travel 10 that is up
                // to 15 right and 30 down. It starts after 0.3 s, lasts 1 s, and then the particle
                // is destroyed.
                particle.transform.DOMove(new Vector3(travel * UnityEngine.Random.Range(1, 1.5f), travel * -UnityEngine.Random.Range(4, 6f) / 2, 0f), 1f, false).SetDelay(0.3f).SetRelative(true).SetEase(accelerationCurve).OnComplete(delegate
                {
                    UnityEngine.Object.Destroy(particle);
                });
            }
        
        yield break;
        }
    }
}
