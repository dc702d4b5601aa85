#region Namespaces - System Defaults

using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.InteropServices;

#endregion

#region Namespaces - Unity Engine

using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

#endregion


#region Namespaces - Project

using CalveNor.Shared.Views;
using CalveNor.Shared.GlobalComponent;
using CalveNor.Shared.Managers;
using CalveNor.Shared.Util;

#endregion

namespace CalveNor.Shared.Views
{
    /// <summary>
    /// Manages the Popups in the Scene.
    /// </summary>
    internal class PopupManager : MonoBehaviour
    {
        internal static PopupManager instance { get; private set; }

        /// <summary>
        /// Each event starts with an empty handler, so invoking it with no subscribers still works.
        /// </summary>
        internal event Action<PopupView> OnBeforeOpenPopup = a => { };
        internal event Action<PopupView> OnOpenPopup = a => { };
        internal event Action<PopupView> OnOpenPopupFinished = a => { };
        internal event Action<PopupView> OnBeforeClosePopup = a => { };
        internal event Action<PopupView> OnClosePopup = a => { };
        internal event Action<PopupView> OnClosePopupFinished = a => { };

        [SerializeField] internal AudioClip openAudioClip;
        [SerializeField] internal float openVolume;
        [SerializeField] internal AudioClip closeAudioClip;
        [SerializeField] internal float closeVolume;
        private Queue<PopupView> queuedPopupViews;
        [SerializeField] private CoroutineQueueComponent coroutineQueueComponent;

        private Dictionary<System.Type, PopupView> popupViewsByType;
        private List<PopupView> openPopupViews;
        private RawImage screenshotRawImage;
        private Queue<IEnumerator> coroutinesAfterAllClosed;
        private HashSet<PopupView> closingPopupViews;

        internal void Awake()
        {
            // Only the first instance becomes the singleton. Any later one logs a warning and
            // destroys its own GameObject before any fields are set up.
            if (instance != null)
            {
                Debug.LogWarning($"Multiple instances of {GetType().Name} active at the same time!");
                Destroy(gameObject);
                return;
            }
            
            instance = this;
       
       

            popupViewsByType = new Dictionary<System.Type, PopupView>();
            openPopupViews = new();
            closingPopupViews = new();
            queuedPopupViews = new();

            coroutinesAfterAllClosed = new Queue<IEnumerator>();

            // Popups start hidden. They become active only through OpenPopup.
            for (int i = 0; i < transform.childCount; ++i)
            {
                GameObject popupGameObject = transform.GetChild(i).gameObject;
                popupGameObject.SetActive(false);
            }
        }

        internal void AddPopupsContainer(GameObject popupsContainerGameObject)
        {
            // Popups are expected on the "Popups" layer. A mismatch is only logged and still gets
            // added.
            int popupsLayer = LayerMask.NameToLayer("Popups");
            for (int i = 0; i < popupsContainerGameObject.transform.childCount; ++i)
            {
                GameObject popupGameObject = popupsContainerGameObject.transform.GetChild(i).gameObject;
                if (popupGameObject.layer != popupsLayer)
                    Debug.LogWarning($"{popupGameObject.name} is not assigned to {LayerMask.LayerToName(popupsLayer)} layer");
                popupGameObject.SetActive(false);
            }
            // The container is reparented under this manager and its local position and scale are
            // reset, so its placement comes from the manager. This also lets
            // GetComponentInChildren find its popups.
            popupsContainerGameObject.transform.SetParent(transform);
            popupsContainerGameObject.transform.localPosition = Vector3.zero;
            popupsContainerGameObject.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Opens a popup and waits for it to be closed.
        /// </summary>
        /// <see cref="OpenPopup{T}(Action{T})"/>
        internal IEnumerator OpenAndWaitForPopupCo<T>(
            [Optional] Action<T> onOpenCallback
        )
            where T : PopupView
        {
            // Opening is deferred to the end of the current frame.
            yield return new WaitForEndOfFrame();
            var popup = OpenPopup(onOpenCallback);
            // The caller resumes only when the popup reports it has closed.
            yield return popup.PopupClosedCo;
        }

        /// <summary>
        /// Run the coroutine after the Popups are Closed.
        /// </summary>
        public void QueueCoroutineAfterAllClosed(IEnumerator coroutine)
        {
            coroutinesAfterAllClosed.Enqueue(coroutine);
        }

        /// <summary>
        /// Closes all Popups.
        /// </summary>
        public void CloseAllPopups()
        {
            // The list is swapped for a new one before iterating, so every open popup leaves the
            // open set at once. This path raises no close events, calls no OnClose hooks, adds
            // nothing to closingPopupViews and releases no waiting routines.
            var popupViews = openPopupViews;
            openPopupViews = new();

            foreach (var popupView in popupViews)
            {
                popupView.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Opens a popup.
        /// </summary>
        /// <param name="preOpenCallback">Called with the popup view before it is opened.</param>
        public T OpenPopup<T>(
            [Optional] Action<T> preOpenCallback
        )
            where T : PopupView
        {
            var popupView = GetPopupView<T>();
            Assert.IsNotNull(popupView, typeof(T).ToString());

            // The callback runs before any open event, so it can configure the view first.
            preOpenCallback?.Invoke(popupView);

            OpenPopup(popupView);

            return popupView;
        }

        /// <summary>
        /// Opens a popup.
        /// </summary>
        /// <param name="popupView">The popup view to open.</param>
        public void OpenPopup(PopupView popupView)
        {
            // Opening an already open popup is a no-op. No events fire and no second entry is
            // added to the list.
            if (openPopupViews.Contains(popupView))
            {
                return;
            }

            OnBeforeOpenPopup?.Invoke(popupView);
            popupView.OnBeforeOpen();

            popupView.gameObject.SetActive(true);
            openPopupViews.Add(popupView);
            // Reopening a popup that is mid-close takes it out of the closing set, so it is
            // counted only as open.
            closingPopupViews.Remove(popupView);

            OnOpenPopup?.Invoke(popupView);
            popupView.OnOpen();
            // OnOpenPopupFinished fires at the end of a later frame, after the popup has been
            // active and OnOpen has run.
            coroutineQueueComponent.QueueCoroutine(OpenPopupFinalizeCo(popupView));
        }

        IEnumerator OpenPopupFinalizeCo(PopupView popupView)
        {
            yield return new WaitForEndOfFrame();

            OnOpenPopupFinished?.Invoke(popupView);
            popupView.OnOpenFinished();
        }

        internal IEnumerator WaitForNoPopupsOpenCo()
        {
            yield return new WaitForSeconds(0.5f);
            // It waits half a second first, so a popup opened right after the call is still seen.
            // It also ends early while a help screen popup is open.
            yield return new WaitUntil(() => openPopupViews.Count == 0 || HelpScreenPopup.IsThereOpen);
        }

        /// <summary>
        /// Queues a popup.
        /// </summary>
        public PopupView QueuePopup<T>() where T : PopupView
        {
            var popup = GetPopupView<T>();
            Assert.IsNotNull(popup, typeof(T).ToString());
            // Queuing only records the popup. It is not opened here, but it already counts toward
            // openPopupsCount.
            queuedPopupViews.Enqueue(popup);
            return popup;
        }


        /// <summary>
        /// Closes a popup.
        /// </summary>
        public T ClosePopup<T>()
            where T : PopupView
        {
            var popupView = GetPopupView<T>();
            Assert.IsNotNull(popupView, typeof(T).ToString());
            ClosePopup(popupView);
            return popupView;
        }

        /// <summary>
        /// Closes the popup with the specified GameObject.
        /// </summary>
        /// <param name="gameObject">The popup GameObject.</param>
        internal void ClosePopup(GameObject gameObject)
        {
            var popupView = gameObject.GetComponent<PopupView>();

            // Closing a popup that is not in the open list fails this assertion.
            Assert.IsTrue(openPopupViews.Contains(popupView), $"Popup {popupView.popupName} wasn't open to close it");

            OnBeforeClosePopup?.Invoke(popupView);
            popupView.OnBeforeClose();

            OnClosePopup?.Invoke(popupView);
            popupView.OnClose();

            // The popup leaves the open list at once but stays active until ClosePopupFinalizeCo
            // runs. During that time IsPopupClosing returns true.
            openPopupViews.Remove(popupView);
            closingPopupViews.Add(popupView);
            coroutineQueueComponent.QueueCoroutine(ClosePopupFinalizeCo(popupView));

            // Waiting routines are released only once the open list is empty. Popups still in
            // closingPopupViews do not hold them back. They are queued after this popup's
            // ClosePopupFinalizeCo.
            if (!hasOpenPopups)
            {
                // Run coroutines after no popups are open
                while (coroutinesAfterAllClosed.Count > 0)
                {
                    coroutineQueueComponent.QueueCoroutine(coroutinesAfterAllClosed.Dequeue());
                }
            }
        }

        /// <summary>
        /// Closes the specified popup.
        /// </summary>
        /// <param name="popupView">The popup view to close.</param>
        public void ClosePopup(PopupView popupView)
        {
            ClosePopup(popupView.gameObject);
        }

        IEnumerator ClosePopupFinalizeCo(PopupView popupView)
        {
            yield return new WaitForEndOfFrame();

            // A popup reopened in the meantime has left the closing set and stays active.
            if (!closingPopupViews.Remove(popupView))
                yield break;

            // Deactivation waits until the end of the frame, after the close hooks have run.
            popupView.gameObject.SetActive(false);
            OnClosePopupFinished?.Invoke(popupView);
            popupView.OnCloseFinished();
        }

        IEnumerator SetVisibleLaterCo(PopupView popupView, bool visible)
        {
            yield return new WaitForEndOfFrame();

            popupView.gameObject.SetActive(visible);
        }

        /// <summary>
        /// Gets the specified popup view.
        /// </summary>
        /// <typeparam name="T">The popup view type.</typeparam>
        /// <param name="allowNull">If set to true, allows no popup view to be found.</param>
        /// <returns>The popup view.</returns>
        public T GetPopupView<T>(bool allowNull = false) where T : PopupView
        {
            var type = typeof(T);
            popupViewsByType.TryGetValue(type, out PopupView value);
            // Covers both a cache miss and a cached view whose object Unity reports as destroyed.
            // In either case the children are searched again.
            if (value == null)
            {
                // The true argument includes inactive children. Popups sit inactive while closed,
                // so without it a closed popup would never be found.
                value = GetComponentInChildren<T>(true);
                if (value != null)
                    popupViewsByType[type] = value;
            }

            return (T)value;
        }

        /// <summary>
        /// Determines whether the specified popup view is open.
        /// </summary>
        /// <param name="popupView">The popup view.</param>
        /// <returns>True if the specified view is open; false otherwise.</returns>
        public bool IsPopupOpen(PopupView popupView)
        {
            return openPopupViews.Contains(popupView);
        }

        /// <summary>
        /// Determines whether the popup view of the specified type is open.
        /// </summary>
        /// <typeparam name="T">The popup view type.</typeparam>
        /// <returns>True if the popup view is open; false otherwise.</returns>
        public bool IsPopupOpen<T>() where T : PopupView
        {
            var popupView = GetPopupView<T>(allowNull: true);
            return openPopupViews.Contains(popupView);
        }


        /// <summary>
        /// Counts queued and closing popups as well as open ones, whereas hasOpenPopups looks only
        /// at the open list. A popup that is still finishing its close therefore keeps this count
        /// above zero.
        /// </summary>
        internal int openPopupsCount => openPopupViews.Count + queuedPopupViews.Count + closingPopupViews.Count;
        internal bool hasOpenPopups => openPopupViews.Count > 0;
        internal bool hasClosingPopups => closingPopupViews.Count > 0;
        internal bool hasQueuedPopups => queuedPopupViews.Count > 0;
        /// <summary>
        /// The most recently opened popup is last in the list. The value is null when none are
        /// open.
        /// </summary>
        internal PopupView topmostPopupView => openPopupViews.LastOrDefault();
        internal IEnumerable<string> openPopupNames => openPopupViews.Select(p => p.popupName);

        /// <summary>
        /// Determines if the specified popup view is currently closing.
        /// </summary>
        /// <param name="popupView">The popup view.</param>
        /// <returns>True if the specified view is currently closing; false otherwise.</returns>
        public bool IsPopupClosing(PopupView popupView)
        {
            return closingPopupViews.Contains(popupView);
        }
    }

}
