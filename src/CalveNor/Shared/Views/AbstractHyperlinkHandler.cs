using UnityEngine;
using UnityEngine.EventSystems;

namespace CalveNor.Shared.Views
{
    /// <summary>
    /// Unity keeps a Canvas on the same GameObject as this handler.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    internal abstract class AbstractHyperlinkHandler : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
		}

        /// <summary>
        /// Each subclass decides what a clicked link ID does.
        /// </summary>
        internal abstract void OnLinkIDClick(string linkID);
    }
}
