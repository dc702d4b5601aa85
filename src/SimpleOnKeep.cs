/*
 * Each frame casts a ray from the mouse position on the near plane along the camera's forward
 * axis, limited to layerMask. When isOnGameObject is set and the first hit is this object's own
 * collider, onKeep is invoked on every frame the pointer stays over it, and debug lines are drawn.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class SimpleOnKeep : MonoBehaviour
{
    public LayerMask layerMask;
    public UnityEvent onKeep;
    public bool isOnGameObject;

    private Transform myTrans;
    
    private Camera teleCamera;
    // Start is called before the first frame update
    void Start()
    {
        myTrans = transform;
        teleCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        var pointerPosition = teleCamera.ScreenToWorldPoint(GetPointerScreenPosition());
        if (Physics.Raycast(pointerPosition, teleCamera.transform.forward, out var hit, Mathf.Infinity, layerMask))
        {
            // With isOnGameObject off, a hit does nothing.
            if (!isOnGameObject) return;

            if (hit.collider.transform == myTrans)
            {
                Debug.DrawLine(pointerPosition, hit.point, Color.white);
                // The pointer is projected onto a camera-facing plane through the hit point. The
                // resulting offset feeds only the debug line.
                var plane = new Plane(teleCamera.transform.forward, hit.point);
                var pointerIsHere = plane.ClosestPointOnPlane(pointerPosition);
                
                var diff = hit.collider.transform.position - pointerIsHere;
                
                var something = Quaternion.Euler(hit.transform.eulerAngles.x, hit.transform.eulerAngles.y, hit.transform.eulerAngles.z);
                Debug.DrawLine(hit.collider.transform.position, hit.collider.transform.position +  something * new Vector3(diff.x,diff.y,0f), Color.white);
                
                onKeep.Invoke();
            }
        }
    }

    private Vector3 GetPointerScreenPosition()
    {
        // Using nearClipPlane as z makes ScreenToWorldPoint return a point on the camera's near
        // plane.
        return new Vector3(Input.mousePosition.x, Input.mousePosition.y,
            teleCamera.nearClipPlane);
    }
}
