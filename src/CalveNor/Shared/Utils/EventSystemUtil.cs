/*
 * Tests whether a screen position lies over UI on a named layer by raycasting through every
 * raycaster of the current EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CalveNor.Shared.Utils
{
    class EventSystemUtil
    {
        public static bool IsOverUI(string uiLayerName, Vector2 position)
        {
            var hit = false;
            var uiLayer = LayerMask.NameToLayer(uiLayerName);

            var pointer = new PointerEventData(EventSystem.current);
            pointer.position = position;

            var results = new System.Collections.Generic.List<RaycastResult>();
            
            EventSystem.current.RaycastAll(pointer, results);
            
            // Any hit on that layer counts, not only the topmost. An unknown layer name gives -1,
            // which matches nothing.
            hit |= results.Exists(x => x.gameObject.layer == uiLayer);
            return hit;
        }
    }
}
