/*
 * Base component that turns a pointer click on a TextMeshPro link into an OnLinkIDClick call with
 * that link's ID. Subclasses decide what each ID does.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CalveNor.Shared.Views
{
    [RequireComponent(typeof(Canvas))]
    internal abstract class AbstractHyperlinkHandler : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            var text = GetComponentInChildren<TMPro.TMP_Text>();
            // Hit-tests the click position against the text's links through the canvas camera. A
            // result of -1 means no link was hit, and then nothing is called.
            int link = TMPro.TMP_TextUtilities.FindIntersectingLink(text, eventData.position, GetComponent<Canvas>().worldCamera);
            if (link != -1) OnLinkIDClick(text.textInfo.linkInfo[link].GetLinkID());
		}

        internal abstract void OnLinkIDClick(string linkID);
    }
}
