/*
 * Stores a parent transform, an offset vector and a private shadow transform.
 */
using UnityEngine;

public class ShadowSprite : MonoBehaviour
{
    private Transform shadow;
    public Transform parent;
    public Vector3 offset;

    private void Awake() { }

    private void LateUpdate() { }
}
