// The engine stand-in's mouse messages: OnMouseDown, OnMouseDrag and OnMouseUp sent to the scripts of the collider under the pointer (the mouse, or the first touch while Input.simulateMouseWithTouches).
using System.Linq;
using UnityEngine;

namespace StandIn
{
    internal static class MouseMessages
    {
        /// The object that got OnMouseDown; it gets OnMouseDrag while the button is held and OnMouseUp when it is released.
        static GameObject pressed;

        internal static void Clear() => pressed = null;

        /// Called once a frame, before Update, after Input has taken this frame's mouse and touches.
        internal static void Send()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Under(Input.mousePosition);
                if (pressed != null) Messages.Send(pressed, "OnMouseDown", null);
            }
            else if (pressed != null && Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
                Messages.Send(pressed, "OnMouseDrag", null);

            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                var released = pressed;
                pressed = null;
                Messages.Send(released, "OnMouseUp", null);
            }
        }

        /// The nearest 3D or 2D collider on a ray from the screen point, through the cameras from the highest depth down.
        static GameObject Under(Vector3 screenPosition)
        {
            foreach (var camera in Camera.allCameras.OrderByDescending(c => c.depth))
            {
                var ray = camera.ScreenPointToRay(screenPosition);
                bool hit3D = Physics.Raycast(ray, out RaycastHit hit, camera.farClipPlane);
                var hit2D = Physics2D.GetRayIntersection(ray, camera.farClipPlane);
                if (hit2D.collider != null && (!hit3D || hit2D.distance < hit.distance)) return hit2D.collider.gameObject;
                if (hit3D) return hit.collider.gameObject;
            }
            return null;
        }
    }
}
