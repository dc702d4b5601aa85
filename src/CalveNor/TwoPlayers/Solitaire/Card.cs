/*
 * Defines a card's data (number, suit, face-up flag) and the Unity component that draws the card
 * and carries it between piles. SetValues loads the number and suit sprites from Resources,
 * attaches the card to a pile, and turns it face up or down without sound. OnClick handles clicks.
 * A single click turns over a face-down end card that is not on a foundation. A quick second click
 * auto-moves the card, and a press on a face-up card on a game pile or the big pile starts a Drag
 * coroutine that ends in EndDrag. Drag and EndDrag share activeCard, _dropped, erase and
 * highlightedPile through SolitaireController.instance, and every movement is an eased
 * MoveRoutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace CalveNor.TwoPlayers.Solitaire {
    [System.Serializable]
    public class CardInfo : IEquatable<CardInfo> {
        public int number;
        public Suit suit;
        /// <summary>
        /// Scoperta: la fine di una pila girata a faccia in su.
        /// </summary>
        public bool visible;

        /// <summary>
        /// The cast keeps the integer, so rank is whichever CardRank member has the same value as
        /// number.
        /// </summary>
        public CardRank rank => (CardRank)number;
        public bool isRed => suit == Suit.HEARTS || suit == Suit.DIAMONDS;

        public override string ToString() {
            // The suit's enum name is joined directly to the number, for example HEARTS with 12
            // gives HEARTS12.
            return suit + "" + number;
        }

        public bool Equals(CardInfo other) {
            return other != null && number == other.number && suit == other.suit;
        }
    }
    
    public partial class Card : MonoBehaviour {
        /// <summary>
        /// Sorting-order thresholds used by SetSortingLayerObject to choose a tint; TARGETPILE has
        /// the same value 100 as BIGPILE.
        /// </summary>
        public const int GAMEPILE = 10;
        public const int BIGPILE = 100;
        public const int TARGETPILE = 100;
        public const int SELECTED = 1000;

        public CardInfo info;
        public bool isRevealed;
        /// <summary>
        /// Reveal, Hide, IsOnPileEnd and OffsetSortingLayer all read this pile, so it must be set
        /// before any of them run.
        /// </summary>
        public Pile currentPile;

        [Header("These fields are automatic so no need to set")]

        // shortcut references
        public GameObject back;
        public GameObject front;

        public BoxCollider2D boxCollider2D;

        public SpriteRenderer backSprite;
        public SpriteRenderer backDecalSprite;

        public SpriteRenderer frontSprite;
        public SpriteRenderer numberSprite;
        public SpriteRenderer suitSmall;
        public SpriteRenderer suitCenter;

        public SpriteRenderer border;

        [Header("")]
        public Color highlightColor;

        /// <summary>
        /// Starting far in the past means the first click can never pass the 0.2 second
        /// double-click test.
        /// </summary>
        float clickTime = -100;
        Vector2 clickPosition;

        /// <summary>
        /// While set, OnClick returns at once, so the card can be neither revealed, auto-moved nor
        /// dragged.
        /// </summary>
        public bool locked;

        public Action<List<Card>> OnReturn;
        public Func<CardInfo, List<Card>> OnGrab;

        public void SetValues(CardInfo info, bool isRevealed, Pile pile) {
            this.info = info;

            // The number picks the sprite by name, for example 7 loads UsedCards/Number_7.
            numberSprite.sprite = Resources.Load<Sprite>("UsedCards/Number_" + info.number);

            // A suit outside the four cases leaves both suit renderers with no sprite.
            Sprite sprite = null;
            switch (info.suit) {
                case Suit.DIAMONDS: sprite = Resources.Load<Sprite>("UsedCards/Diamond"); break;
                case Suit.SPADES: sprite = Resources.Load<Sprite>("UsedCards/Spade"); break;
                case Suit.CLUBS: sprite = Resources.Load<Sprite>("UsedCards/Club"); break;
                case Suit.HEARTS: sprite = Resources.Load<Sprite>("UsedCards/Heart"); break;
            }

            suitSmall.sprite = sprite;
            suitCenter.sprite = sprite;

            // The pile is assigned before Reveal or Hide because both write the pile's size field.
            SetPile(pile);

            if (isRevealed) {
                Reveal(false);
            }
            else {
                Hide(false);
            }
        }

        public void SetPile(Pile pile) {
            currentPile = pile;
        }
        /// <summary>
        /// Assumes the pile's list is not empty; on an empty list the index -1 throws.
        /// </summary>
        public bool IsOnPileEnd() {
            return currentPile.cards[currentPile.cards.Count-1] == this;
        }
        /// <summary>
        /// Front renderers sit 100 orders above back renderers, so SetSortingLayer(15) gives the
        /// back 15 and the front 115.
        /// </summary>
        public void SetSortingLayer(int sortingLayer) {
            SetSortingLayerObject(back, sortingLayer);
            SetSortingLayerObject(front, sortingLayer + 100);
        }
        public void OffsetSortingLayer(int offset) {
            SetSortingLayer(currentPile.baseSortingLayer + offset);
        }

        /// <summary>
        /// Sets the order and a tint on every SpriteRenderer under obj. An order of exactly 100 is
        /// dimmed to half grey. An order of 999 or more is brightened, since 999 + 1 reaches
        /// SELECTED. A card on an on-hand pile gets 0.75 grey, and every remaining case ends up
        /// plain white.
        /// </summary>
        void SetSortingLayerObject(GameObject obj, int sortingLayer) {
            SpriteRenderer[] childSpriteRenderers = obj.GetComponentsInChildren<SpriteRenderer>();

            foreach(SpriteRenderer spriteRenderer in childSpriteRenderers) {
                spriteRenderer.sortingOrder = sortingLayer;
                if(sortingLayer == TARGETPILE) {
                    spriteRenderer.color = new Color(0.5f, 0.5f, 0.5f);
                }
                else if(SELECTED <= sortingLayer + 1) {
                    spriteRenderer.color = new Color(1.2f, 1.2f, 1.2f);
                }
                else {
                    if(currentPile != null && currentPile.isOnHand) {
                        spriteRenderer.color = new Color(0.75f, 0.75f, 0.75f);
                    }
                    else if((BIGPILE <= sortingLayer && sortingLayer < BIGPILE + 10) || ((BIGPILE + 100) <= sortingLayer && sortingLayer < (BIGPILE + 100) + 10)) {
                        spriteRenderer.color = new Color(1f, 1f, 1f);
                    }
                    else if(GAMEPILE <= sortingLayer && sortingLayer < GAMEPILE + 10) {
                        spriteRenderer.color = new Color(1, 1, 1);
                    }
                    else {
                        spriteRenderer.color = Color.white;
                    }
                }
                
            }
        }

        /// <summary>
        /// Only the border renderer changes; the card body keeps its sorting-layer tint.
        /// </summary>
        public void Highlight(bool state) {
            border.color = state ? highlightColor : Color.white;
        }

        public void Reveal(bool playSound = true) {
            // The face is ordered one above the back's first renderer. This reads the back before
            // it is deactivated on the next line.
            frontSprite.sortingOrder = back.GetComponentInChildren<SpriteRenderer>().sortingOrder + 1;
            back.SetActive(false);
            front.SetActive(true);
            isRevealed = true;
            // Reveal writes 1 and Hide writes 0.19 into the pile's size field, so the pile's value
            // follows the face state of the card last turned.
            currentPile.size = 1;
            // audio
            if(playSound) SolitaireController.instance.PlayEffect(2);
        }

        public void Hide(bool playSound = true) {
            front.SetActive(false);
            back.SetActive(true);
            isRevealed = false;
            currentPile.size = 0.19f;
            // audio
            if(playSound) SolitaireController.instance.PlayEffect(2);
        }

        public void OnClick() {
            if (locked) return;
            // A face-down card turns over only at the end of its pile and only when the pile's
            // foundationId is -1.
            if(!isRevealed && IsOnPileEnd() && currentPile.foundationId == -1) {
                Reveal();
            }
            // Double click: the previous click within 0.2 seconds and within 50 pixels. Clicks at
            // 3.00 s and 3.15 s, 20 pixels apart, qualify.
            if(Time.time - clickTime < 0.2f && Vector3.Distance(clickPosition, Input.mousePosition) < 50) {
                // Only a face-up end card can auto-move; anything else reports NoMove.
                if(isRevealed && IsOnPileEnd()) {
                    SolitaireController solitaire = SolitaireController.instance;
                    // A card on a pile that is not a game pile goes to whatever GetAvailablePile
                    // returns. That pile's move rules live there.
                    if(!currentPile.isGamepile) {
                        // audio
                        currentPile.Move(new List<Card>() { this }, solitaire.GetAvailablePile(this), 0.45f, () => {
                            // Every auto-move callback toggles erase when erase is on and CanErase
                            // agrees, then calls TryEndAnimation.
                            SolitaireController c = SolitaireController.instance;
                            if(c.erase && c.CanErase()) {
                                c.ToggleErase();
                            }
                            c.TryEndAnimation();
                        });
                        solitaire.PlayEffect(4);
                        return;
                    }
                    // A number 12 goes to waterPile only while that pile's Size() is under 9 and
                    // the card is alone on its own pile.
                    if(info.number == 12 && solitaire.waterPile.Size() < 9 && currentPile.Size() == 1) {
                        // audio
                        currentPile.Move(new List<Card>() { this }, solitaire.waterPile, 0.45f, () => {
                            SolitaireController c = SolitaireController.instance;
                            if(c.erase && c.CanErase()) {
                                c.ToggleErase();
                            }
                            c.TryEndAnimation();
                        });
                        solitaire.PlayEffect(4);
                    }else {
                        // Game piles are tried in array order, and the first one whose top card
                        // has the opposite colour and is one higher wins; a red 6 goes onto a
                        // black 7.
                        Pile[] piles = solitaire.gamePiles;
                        for(int i = 0; i < piles.Length; i++) {
                            if(piles[i].IsEmpty() || !OppositeSuit(info.suit, piles[i].cards[piles[i].cards.Count-1].info.suit)) continue;
                            if(piles[i].cards[piles[i].cards.Count-1].info.number == info.number + 1) {
                                // audio
                                currentPile.Move(new List<Card>() { this }, piles[i], 0.45f, () => {
                                    SolitaireController c = SolitaireController.instance;
                                    if(c.erase && c.CanErase()) {
                                        c.ToggleErase();
                                    }
                                    c.TryEndAnimation();
                                });
                                solitaire.PlayEffect(4);
                                return;
                            }
                        }
                        // The deck and then the penalty pile are compared through their first list
                        // entry, needing the same suit and one higher, such as hearts 5 onto
                        // hearts 6. If neither matches, nothing happens and no NoMove is reported.
                        if(solitaire.deck.cards.Count > 0 && solitaire.deck.cards[0].info.suit == info.suit && solitaire.deck.cards[0].info.number == info.number + 1) {
                            currentPile.Move(new List<Card>() { this }, solitaire.deck, 0.45f, () => {
                                SolitaireController c = SolitaireController.instance;
                                if(c.erase && c.CanErase()) {
                                    c.ToggleErase();
                                }
                                c.TryEndAnimation();
                            });
                            solitaire.PlayEffect(4);
                        } else if(solitaire.penaltyPile.cards.Count > 0 && solitaire.penaltyPile.cards[0].info.suit == info.suit && solitaire.penaltyPile.cards[0].info.number == info.number + 1) {
                            currentPile.Move(new List<Card>() { this }, solitaire.penaltyPile, 0.45f, () => {
                                SolitaireController c = SolitaireController.instance;
                                if(c.erase && c.CanErase()) {
                                    c.ToggleErase();
                                }
                                c.TryEndAnimation();
                            });
                            solitaire.PlayEffect(4);
                        }
                    }
                }
                else {
                    SolitaireController.instance.NoMove();
                }
            }
            // Recorded after the check, so a third quick click pairs with the second.
            clickTime = Time.time;
            clickPosition = Input.mousePosition;

            // Dragging starts only for face-up cards on game piles or the big pile. It runs as a
            // coroutine alongside the click handling above.
            if (isRevealed && (currentPile.isGamepile || currentPile.IsBigPile()))
                StartCoroutine(Drag());
        }
        /// <summary>
        /// Marks this card as the controller's active card, lifts it together with the cards
        /// returned by GetCardsOnTop, and makes it follow the pointer each frame.
        /// </summary>
        IEnumerator Drag() { // pseudo drag and drop
            // _dropped is cleared here and read in EndDrag. SolitaireController.Update sets it
            // when the dragged activeCard is released.
            SolitaireController.instance._dropped = false;
            SolitaireController.instance.activeCard = this;
            Highlight(false);
            Camera cam = Camera.main;
            // Falls back to any camera in the scene when none is tagged MainCamera.
            if (cam == null) cam = FindObjectOfType<Camera>();
            Vector2 oldPosition = transform.localPosition;
            Pile invalidPile = currentPile;

            List<Card> movedCards = new List<Card>();

            // If the card is missing from its pile's list, movedCards stays empty, and the last
            // EndDrag branch then does nothing.
            if(!invalidPile.cards.IndexOf(this).Equals(-1)) {
                movedCards = currentPile.GetCardsOnTop(this);
                invalidPile.MultipleMovingCards(movedCards);
            }

            while (!Input.GetMouseButtonUp(0)) {
                // The z of -1 is passed to ScreenToWorldPoint along with the pointer's screen
                // coordinates.
                transform.position = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -1));
                yield return null;
            }
            // The loop ends when the button is released. The drop is reported against the pile
            // highlighted under the pointer, or else the pile the drag started from.
            EndDrag(movedCards, SolitaireController.instance.highlightedPile ?? invalidPile);
        }
        /// <summary>
        /// The result depends on the controller's _dropped and erase flags. A drop in erase mode
        /// hands the stack to a null destination. Erase without a drop toggles erase and sets
        /// _dropped. A drop outside erase mode either places the stack on the highlighted pile or
        /// runs the fallback search.
        /// </summary>
        public void EndDrag(List<Card> movedCards, Pile highlightedPile) {
            SolitaireController c = SolitaireController.instance;
            // In erase mode, a drop of the active card sends the dragged stack to a null
            // destination pile, which puts it back on its own pile.
            if(c._dropped && c.erase && c.activeCard == this) {
                c._dropped = false;
                foreach(var card in movedCards) {
                    card.Highlight(false);
                    Debug.Log(card);
                }
                // movedCards must hold at least one card here, since its first entry supplies the
                // source pile.
                movedCards[0].currentPile.Move(movedCards, null, 0.45f, () => {
                    SolitaireController cc = SolitaireController.instance;
                    // Unlike the other callbacks, this one toggles erase only once a different
                    // card has become the active card.
                    if(cc.erase && cc.activeCard != this && cc.CanErase()) {
                        cc.ToggleErase();
                    }
                    cc.TryEndAnimation();
                });
            }else if(!c._dropped && c.erase) {
                c.ToggleErase();
                c._dropped = true;
            }else if(c._dropped && movedCards.Count != 0) {
                foreach(var card in movedCards) {
                    card.Highlight(false);
                }
                // Drag never passes null here because it substitutes the start pile, so this
                // search runs only for callers that pass null.
                if(highlightedPile == null) {
                    Card matchCard;
                    Pile[] piles = c.gamePiles;
                    if(currentPile.isFoundation) {
                        foreach(var card in movedCards) {
                            // Each card's x snaps to 0.64 or 1.39 at y -2.69: x at or below 0.64
                            // or between the two gives 0.64, and x at or above 1.39 gives 1.39.
                            // For example, 1.0 becomes 0.64.
                            if(card.transform.localPosition.x <= 0.64f) card.transform.localPosition = new Vector3(0.64f, -2.69f, 0f);
                            else if(card.transform.localPosition.x >= 1.39) card.transform.localPosition = new Vector3(1.39f, -2.69f, 0f);
                            else if(card.transform.localPosition.x >= 0.64 && card.transform.localPosition.x <= 1.39) card.transform.localPosition = new Vector3(0.64f, -2.69f, 0f);
                            else card.transform.localPosition = new Vector3(1.39f, -2.69f, 0f);
                            card.currentPile.isFoundation = false;
                            card.Move(new Vector2(card.transform.localPosition.x, card.transform.localPosition.y), 0.1f);
                        }
                        // The start pile becomes the highlighted pile, so a matching top card on
                        // it takes the branch that nudges the card or plays effect 1.
                        highlightedPile = currentPile;
                    }
                    foreach(Pile pile in piles) {
                        if(pile == currentPile) continue;

                        // An empty pile stops the search only for a number 13 active card and
                        // never for waterPile. The stack is then sent toward its own pile's
                        // position, and Reverse changes the caller's list order.
                        if(pile.cards.Count == 0) {
                            if(pile == c.waterPile) continue;
                            if(c.activeCard.info.number != 13) continue;
                            if(movedCards.Equals(c.activeCard)) {
                                c.activeCard.Move(c.activeCard.currentPile.localPosition, 0.3f);
                            } else {
                                movedCards.Reverse();
                                foreach(var card in movedCards) {
                                    card.Move(card.currentPile.localPosition, 0.3f);
                                }
                                c.activeCard.Move(c.activeCard.currentPile.localPosition, 0.3f);
                            }
                            return;
                        }

                        matchCard = pile.cards[pile.cards.Count - 1];

                        // The first other game pile whose top card is exactly one higher than the
                        // active card ends the search.
                        if(matchCard.info.number == c.activeCard.info.number + 1) {
                            if(pile == highlightedPile) {
                                // If the active card is not the end of a pile with several cards,
                                // it is nudged to 0.2 below its pile's position.
                                if(currentPile.cards.Count > 1 && c.activeCard != currentPile.cards[currentPile.cards.Count-1]) {
                                    c.activeCard.Move(new Vector2(c.activeCard.currentPile.localPosition.x, c.activeCard.currentPile.localPosition.y - 0.2f), 0.1f);
                                    return;
                                }
                                // audio
                                SolitaireController.instance.PlayEffect(1);
                                return;
                            }
                            c.activeCard.Move(pile.localPosition, 0.45f);
                            return;
                        }
                    }
                }
                else if(highlightedPile != null) {
                    // The highlighted pile is both the source and the destination of this Move
                    // call.
                    highlightedPile.Move(movedCards, highlightedPile, 0.45f, () => {
                        SolitaireController cc = SolitaireController.instance;
                        if(cc.erase && cc.CanErase()) {
                            cc.ToggleErase();
                        }
                        cc.TryEndAnimation();
                    });
                }
            }
        }
        public static bool OppositeSuit(Suit a, Suit b) {
            // True when exactly one suit is red: HEARTS with SPADES gives true, and HEARTS with
            // DIAMONDS gives false.
            return !((a == Suit.DIAMONDS || a == Suit.HEARTS) == (b == Suit.DIAMONDS || b == Suit.HEARTS));
        }

        public void Move(Vector2 endPosition, float duration, bool local = false, Action endCallback = null) {
            StartCoroutine(MoveRoutine(endPosition, duration, local, endCallback));
        }
        /// <summary>
        /// Eases each axis separately with SmoothStep. t grows by deltaTime/duration, so 0.45 s at
        /// 60 fps takes about 27 frames. With a duration of 0, the first step makes t infinite, and
        /// the card snaps after one frame.
        /// </summary>
        public IEnumerator MoveRoutine(Vector2 endPosition, float duration, bool local = false, Action endCallback = null) {
            SolitaireController controller = SolitaireController.instance;
            Vector2 start = local ? (Vector2) transform.localPosition : (Vector2) transform.position;
            for (float t = 0; t < 1; t += Time.deltaTime / duration) {
                Vector2 step = new Vector2(Mathf.SmoothStep(start.x, endPosition.x, t), Mathf.SmoothStep(start.y, endPosition.y, t));
                if(local) transform.localPosition = step;
                else transform.position = step;
                yield return null;
            }
            // Snaps exactly to the target after the loop, keeping the current z, because t usually
            // stops short of or past 1.
            if(local) transform.localPosition =  (Vector3) endPosition + new Vector3(0,0,transform.localPosition.z);
            else transform.position = (Vector3) endPosition + new Vector3(0,0,transform.position.z);
            // The shift builds up, so after two finished moves the card sits 0.02 lower in world
            // z.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f); // <- ensures rendering order
            // TryEndAnimation runs before endCallback, and the OnClick callbacks call it once
            // more.
            controller.TryEndAnimation();
            if (endCallback != null) endCallback();
        }
    }
}
