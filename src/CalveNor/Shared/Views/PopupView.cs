/*
 * Manages one popup's open and close lifecycle through its first child, the wrapper. The wrapper
 * holds the Animator, whose layer-0 state marks the popup as open or closing, and the transform
 * that LeanTween slides up and down. UpdateReferences caches the cover image, wrapper and animator
 * and switches the sliding on. Open snaps the wrapper to y 0 and plays the open state,
 * OpenFinished ends the opening, Close plays the close state and CloseFinished destroys the
 * object. The On* methods are the steps a caller drives in order, and the closed flag they share
 * lets other code wait on PopupClosedCo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalveNor.Shared.Managers;
using CalveNor.Shared.Util;

namespace CalveNor.Shared.Views
{
    internal class PopupView : MonoBehaviour, IReferencesUpdater
    {
        /// <summary>
        /// Animator state names: isOpen and isClosing compare the current layer-0 state's short
        /// name hash with their hashes, and Open and Close play them from time 0.
        /// </summary>
        [SerializeField] internal string openAnimationStateName;
        [SerializeField] internal string closeAnimationStateName;
        /// <summary>
        /// Filled by UpdateReferences: the first child, whose Animator is cached in
        /// wrapperAnimator.
        /// </summary>
        [ReadOnly] [SerializeField] private protected Transform wrapperChild;
        [ReadOnly] [SerializeField] Image coverImage;
        [ReadOnly] [SerializeField] private protected Animator wrapperAnimator;
        /// <summary>
        /// True when either state name is non-empty; in that case the Animate coroutines don't call
        /// OpenFinished or CloseFinished themselves.
        /// </summary>
        [ReadOnly] [SerializeField] bool hasCustomOpenOrCloseAnimation;
        /// <summary>
        /// Set to true by UpdateReferences; the Animate coroutines slide the wrapper only while
        /// this is true.
        /// </summary>
        private protected bool moveOnOpenAndClose;
        /// <summary>
        /// True from Open until OpenFinished or CloseFinished runs.
        /// </summary>
        internal bool opening { get; private set; }
        /// <summary>
        /// Stays null until the matching Set method runs, and each call replaces the whole set.
        /// </summary>
        internal HashSet<Type> visibleCurrencyViewTypes { get; private set; }
        internal HashSet<Type> currencyViewTypesWithAddButton { get; private set; }
        internal virtual bool hasCurrencyPanel { get { return false; } }
        /// <summary>
        /// Example: once Open has played the open state, this stays true until layer 0 moves to
        /// another state.
        /// </summary>
        internal bool isOpen { get { return wrapperAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash ==
                                            Animator.StringToHash(openAnimationStateName); } }

        internal bool isClosing { get { return wrapperAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash ==
                                             Animator.StringToHash(closeAnimationStateName); } }

        /// <summary>
        /// Example: an object named "ShopPopupView" gives "Shop"; every occurrence is removed, not
        /// only a suffix.
        /// </summary>
        internal string popupName { get { return name.Replace("PopupView", ""); } }

        /// <summary>
        /// Run once by OpenFinished, then cleared.
        /// </summary>
        Action performButtonActionWhenOpen;

        public virtual void UpdateReferences()
        {
            coverImage = GetComponent<Image>();
            wrapperChild = transform.GetChild(0);
            var buttons = GetComponentsInChildren<Button>();
            // The close button is wired only when the children hold exactly one Button and that
            // button's name equals the close tag.
            if (buttons.Length == 1 && buttons[0].name == AppConstants.CLOSE_BUTTON_TAG)
                buttons[0].onClick.AddListener(ClosePressed);

            wrapperAnimator = transform.GetChild(0).GetComponent<Animator>();
            moveOnOpenAndClose = true;
            hasCustomOpenOrCloseAnimation = openAnimationStateName != "" || closeAnimationStateName != "";
        }

        internal virtual void Awake() { }

        /// <summary>
        /// Each call starts a fresh set, so null or no arguments leave it empty, and duplicates
        /// collapse. A type other than the five counter views throws, and the types added before it
        /// stay in the new set.
        /// </summary>
        private protected void SetVisibleCurrencyViewTypes(params Type[] types) {
            visibleCurrencyViewTypes = new HashSet<Type>();

            if (types != null && types.Length > 0) {
                foreach (var type in types) {
                    if (type != typeof(CoinCounterView) &&
                        type != typeof(EnergyCounterView) &&
                        type != typeof(TicketCounterView) &&
                        type != typeof(KeyPuzzleCounterView) && 
                        type != typeof(EventDungeonKeyCounterView))
                        throw new Exception("This type is not a known currency view type! Please, send me one of: Coin, Energy, Ticket, KeyPuzzle, EventKey, Dungeon.");
                    else
                        visibleCurrencyViewTypes.Add(type);
                }
            }
        }

        /// <summary>
        /// Applies the same checks as SetVisibleCurrencyViewTypes to the set of counters that show
        /// an add button.
        /// </summary>
        private protected void SetCurrencyViewTypesWithAddButton(params Type[] types) {
            currencyViewTypesWithAddButton = new HashSet<Type>();

            if (types != null && types.Length > 0) {
                foreach (var type in types) {
                    if (type != typeof(CoinCounterView) &&
                        type != typeof(EnergyCounterView) &&
                        type != typeof(TicketCounterView) &&
                        type != typeof(KeyPuzzleCounterView) && 
                        type != typeof(EventDungeonKeyCounterView))
                        throw new Exception("This type is not a known currency view type! Please, send me one of: Coin, Energy, Ticket, KeyPuzzle, EventKey, Dungeon.");
                    else
                        currencyViewTypesWithAddButton.Add(type);
                }
            }
        }

        internal virtual IEnumerator AnimateOpenCo()
        {
            if (moveOnOpenAndClose)
                yield return LeanTween.moveY(wrapperChild.gameObject, 0f, .5f).setOvershoot(1).setEase(LeanTweenType.easeOutBounce);

            // With a custom animation, calling OpenFinished is left to other code.
            if (!hasCustomOpenOrCloseAnimation)
                OpenFinished();
        }

        internal virtual IEnumerator AnimateCloseCo()
        {
            if (moveOnOpenAndClose)
            {
                // Example: a 1920-high rect sends the wrapper to y 2688 (1.4 × 1920) over 0.75 s.
                // The wait below matches the tween, so CloseFinished runs after the slide.
                LeanTween.moveY(wrapperChild.gameObject,
                    transform.GetComponent<RectTransform>().rect.height * 1.4f, .75f)
                    .setEase(LeanTweenType.easeInCubic);
                yield return new WaitForSeconds(.75f);
            }

            if (!hasCustomOpenOrCloseAnimation)
                CloseFinished();
        }

        internal virtual void Open()
        {
            // A zero-length tween snaps the wrapper back to y 0, undoing an earlier close slide
            // before the open state plays.
            LeanTween.moveY(wrapperChild.gameObject, 0f, 0f);
            opening = true;
            wrapperAnimator.Play(openAnimationStateName, 0, 0);
            AudioPlayer.PlayAudio(AppConstants.OPEN_DIALOG_SOUND_KEY);
        }

        internal virtual void OpenFinished()
        {
            opening = false;
            // Runs the queued action once; clearing it stops a later open from repeating it.
            performButtonActionWhenOpen?.Invoke();
            performButtonActionWhenOpen = null;
        }

        internal virtual void Close()
        {
            AudioPlayer.PlayAudio(AppConstants.CLOSE_DIALOG_SOUND_KEY);
            wrapperAnimator.Play(closeAnimationStateName, 0, 0); ;
        }

        internal virtual void CloseFinished()
        {
            opening = false;
            // Destroys the popup's object and its children; the closed flag behind PopupClosedCo
            // is set only by OnCloseFinished.
            Destroy(gameObject);
        }

        public virtual void ClosePressed() => Close();

        internal static void AddPopupButtonListener(Transform transform, Action action)
        {
            // Expects a Button component on the given transform.
            AddPopupButtonListener(transform.GetComponent<Button>(), action);
        }

        internal static void AddPopupButtonListener(Button button, Action action)
        {
            // The click sound plays before the action on every click, and each call adds one more
            // listener.
            button.onClick.AddListener(() =>
            {
                AudioPlayer.PlayAudio(AppConstants.BUTTON_CLICK_SOUND_KEY, true);
                action();
            });
        }

        /// <summary>
        /// Cleared by OnOpen and set by OnCloseFinished; PopupClosedCo polls it.
        /// </summary>
        bool closed;

        /// <summary>
        /// Waits until the popup's close has finished.
        /// </summary>
        internal CustomYieldInstruction PopupClosedCo => new WaitUntil(() => closed);

        /// <summary>
        /// PopupManager's steps of an opening and a closing: opening plays the open state and sound,
        /// its end runs OpenFinished, closing plays the close state and sound; the other steps are
        /// hooks for derived popups.
        /// </summary>
        internal virtual void OnBeforeOpen() { }

        internal virtual void OnOpen()
        {
            // Clearing the flag before Open makes a wait started after this reopen block until the
            // next OnCloseFinished.
            closed = false;
            Open();
        }

        internal virtual void OnOpenFinished() => OpenFinished();

        internal virtual void OnBeforeClose() { }

        internal virtual void OnClose() => Close();

        /// <summary>
        /// Only marks the popup closed; it doesn't run CloseFinished.
        /// </summary>
        internal virtual void OnCloseFinished() => closed = true;

        internal void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);

            if (visible)
            {
                // Showing snaps the wrapper to y 0, so a popup hidden mid-slide reappears in
                // place.
                LeanTween.moveY(wrapperChild.gameObject, 0f, 0f);
            }
        }
    }
}
