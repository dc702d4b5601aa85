/*
 * On Start, waits one frame at a time until ReferenceHolder.instance exists, then refreshes the
 * popup reference holder and hands its popups to GameState.instance.
 */
using System.Collections;
using UnityEngine;

namespace CalveNor.Shared.Views
{
    internal class PopupsContainer : MonoBehaviour
    {
        internal void Start() => StartCoroutine(AddPopupsCo());

        IEnumerator AddPopupsCo()
        {
            while (ReferenceHolder.instance == null)
                yield return null;

            var referenceHolder = ReferenceHolder.instance.popupReferenceHolder;
            // Runs before the assignment, so the popups are read after the refresh.
            referenceHolder.UpdateReferences();
            GameState.instance.popups = referenceHolder.popups;
        }
    }
}
