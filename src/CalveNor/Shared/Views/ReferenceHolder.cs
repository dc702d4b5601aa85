using UnityEngine;

namespace CalveNor.Shared.Views
{
    /// <summary>
    /// The scene's holder of references the views look up once it is awake: instance is it.
    /// </summary>
    internal class ReferenceHolder : MonoBehaviour
    {
        internal static ReferenceHolder instance { get; private set; }

        [SerializeField] internal PopupReferenceHolder popupReferenceHolder;

        void Awake()
        {
            instance = this;
        }
    }

    /// <summary>
    /// Holds the popups under it; UpdateReferences collects them, closed ones too, and updates each
    /// one's own references.
    /// </summary>
    internal class PopupReferenceHolder : MonoBehaviour, IReferencesUpdater
    {
        internal PopupView[] popups = new PopupView[0];

        public void UpdateReferences()
        {
            popups = GetComponentsInChildren<PopupView>(true);
            foreach (PopupView popup in popups)
                popup.UpdateReferences();
        }
    }
}
