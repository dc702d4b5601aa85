using UnityEngine;
using UnityEngine.Events;

namespace Pompelmo.Sap
{
    /// <summary>
    /// Events that hand over a 3D or 2D collision, or the collider of a trigger, serializable so the
    /// Inspector can wire them.
    /// </summary>
    [System.Serializable] public class UnityEventCollisione : UnityEvent<Collision> { }
    [System.Serializable] public class UnityEventCollisione2D : UnityEvent<Collision2D> { }
    [System.Serializable] public class UnityEventTrigger : UnityEvent<Collider> { }
    [System.Serializable] public class UnityEventTrigger2D : UnityEvent<Collider2D> { }
}
