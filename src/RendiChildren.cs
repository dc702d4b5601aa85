/*
 * At Start, moves this object's direct children, inactive ones too, under parent, or to the scene
 * root if it is null.
 */
using UnityEngine;

public class RendiChildren : MonoBehaviour
{
    [SerializeField][HeaderStackable("REPARENT")] bool inspector_header_12;
    
	public Transform parent;

    Transform myTransform;

    void Start()
    {
        var children = gameObject.GetComponentsInChildren<Transform>(true);

        // Index 0 is this object's own Transform, so it is skipped.
        for (int i = 1; i < children.Length; i++)
        {
            if (children[i].parent == transform)
                children[i].SetParent(parent);
        }
    }
}
