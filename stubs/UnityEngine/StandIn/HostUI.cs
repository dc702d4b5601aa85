// The host's side of the UI stand-in: pointer events sent to UI objects as the event system sends them for a tap or a drag, and a tap at a screen point raycast through EventSystem.RaycastAll.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace StandIn
{
    public static partial class Host
    {
        static Vector2 CentreOf(GameObject target)
        {
            if (target != null && target.transform is RectTransform rt) return rt.TransformPoint(rt.rect.center);
            return Vector2.zero;
        }

        static PointerEventData NewPointer(GameObject target, Vector2 screenPosition)
        {
            var position = screenPosition == default ? CentreOf(target) : screenPosition;
            var hit = new RaycastResult { gameObject = target, screenPosition = position, worldPosition = position };
            return new PointerEventData(EventSystem.current)
            {
                position = position, pressPosition = position, pointerId = 0, button = PointerEventData.InputButton.Left,
                pointerCurrentRaycast = hit, pointerPressRaycast = hit, pointerEnter = target, eligibleForClick = true, clickCount = 1, clickTime = Time.unscaledTime,
            };
        }

        /// A tap on the object: pointer down, up and click sent to its handlers (IPointerDownHandler, IPointerUpHandler, IPointerClickHandler); true if any had one.
        public static bool Click(GameObject target)
        {
            var data = NewPointer(target, default);
            bool any = ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = target; data.rawPointerPress = target;
            any |= ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
            data.pointerClick = target;
            any |= ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
            return any;
        }

        // One pointer event to the object's own handlers; screenPosition default: the centre of its RectTransform.
        public static bool PointerDown(GameObject target, Vector2 screenPosition = default) => ExecuteEvents.Execute(target, NewPointer(target, screenPosition), ExecuteEvents.pointerDownHandler);
        public static bool PointerUp(GameObject target, Vector2 screenPosition = default) => ExecuteEvents.Execute(target, Pressed(target, screenPosition), ExecuteEvents.pointerUpHandler);
        public static bool PointerClick(GameObject target, Vector2 screenPosition = default) => ExecuteEvents.Execute(target, Pressed(target, screenPosition), ExecuteEvents.pointerClickHandler);
        public static bool PointerEnter(GameObject target, Vector2 screenPosition = default) => ExecuteEvents.Execute(target, NewPointer(target, screenPosition), ExecuteEvents.pointerEnterHandler);
        public static bool PointerExit(GameObject target, Vector2 screenPosition = default) => ExecuteEvents.Execute(target, NewPointer(target, screenPosition), ExecuteEvents.pointerExitHandler);

        static PointerEventData Pressed(GameObject target, Vector2 screenPosition)
        {
            var data = NewPointer(target, screenPosition);
            data.pointerPress = target; data.rawPointerPress = target;
            return data;
        }

        /// A drag from one screen point to another on the object (or, as the event system does, its first parent that handles drags):
        /// potential drag, begin drag at from, one drag to to, end drag. Returns the object that got the drag, or null.
        public static GameObject Drag(GameObject target, Vector2 from, Vector2 to)
        {
            var handler = ExecuteEvents.GetEventHandler<IDragHandler>(target) ?? ExecuteEvents.GetEventHandler<IBeginDragHandler>(target) ?? target;
            var data = NewPointer(target, from);
            data.pointerDrag = handler;
            ExecuteEvents.Execute(handler, data, ExecuteEvents.initializePotentialDrag);
            data.dragging = true;
            data.eligibleForClick = false;
            bool any = ExecuteEvents.Execute(handler, data, ExecuteEvents.beginDragHandler);
            data.delta = to - from;
            data.position = to;
            any |= ExecuteEvents.Execute(handler, data, ExecuteEvents.dragHandler);
            data.delta = Vector2.zero;
            any |= ExecuteEvents.Execute(handler, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            data.pointerDrag = null;
            return any ? handler : null;
        }

        /// Every UI graphic under a screen point, topmost first, as EventSystem.RaycastAll finds them.
        public static List<GameObject> UIAt(Vector2 screenPosition)
        {
            var results = new List<RaycastResult>();
            var es = EventSystem.current;
            if (es != null) es.RaycastAll(new PointerEventData(es) { position = screenPosition }, results);
            else results.AddRange(UIRaycast.Hits(screenPosition));
            return results.ConvertAll(r => r.gameObject);
        }

        /// A touch tap at a screen point, as the event system handles it: the topmost UI graphic there gets pointer enter,
        /// down (first parent with a handler), up and click (when the pressed object is also the click handler), then exit.
        /// Returns the object that got the click, or null.
        public static GameObject TapUI(Vector2 screenPosition)
        {
            var hits = new List<RaycastResult>();
            var es = EventSystem.current;
            if (es != null) es.RaycastAll(new PointerEventData(es) { position = screenPosition }, hits);
            else hits.AddRange(UIRaycast.Hits(screenPosition));
            if (hits.Count == 0) return null;
            var hit = hits[0];
            var over = hit.gameObject;
            var data = NewPointer(over, screenPosition);
            data.pointerCurrentRaycast = hit; data.pointerPressRaycast = hit;

            var chain = new List<GameObject>();
            for (var t = over.transform; t != null; t = t.parent) chain.Add(t.gameObject);
            foreach (var g in chain) { data.hovered.Add(g); ExecuteEvents.Execute(g, data, ExecuteEvents.pointerEnterHandler); }

            if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(over) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, data);
            var pressed = ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            data.pointerPress = pressed; data.rawPointerPress = over;
            var dragHandler = ExecuteEvents.GetEventHandler<IDragHandler>(over);
            if (dragHandler != null) { data.pointerDrag = dragHandler; ExecuteEvents.Execute(dragHandler, data, ExecuteEvents.initializePotentialDrag); }

            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
            GameObject clicked = null;
            if (pressed != null && pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(over))
            {
                data.pointerClick = pressed;
                if (ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler)) clicked = pressed;
            }
            data.pointerPress = null; data.rawPointerPress = null; data.pointerDrag = null;

            foreach (var g in chain) ExecuteEvents.Execute(g, data, ExecuteEvents.pointerExitHandler);
            data.hovered.Clear();
            data.pointerEnter = null;
            return clicked;
        }

    }
}
