using UnityEngine;

/// <summary>
/// The Heartbreaker toy's controller, which the heart (CuoreHeartbreaker) keeps a reference to.
/// </summary>
public class ControllerHeartbreaker : MonoBehaviour
{
}
