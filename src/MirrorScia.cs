/*
 * Mirrors a target's visibility onto a trail object each frame, and removes itself or the trail
 * once the target is destroyed.
 */
using UnityEngine;

public class MirrorScia : MonoBehaviour
{
    public bool parent;
    public Transform target;
    public TrailRenderer trail;

    private void Update()
    {
        if (!target)
        {
            // With parent set only the trail's object goes; otherwise this whole object is
            // destroyed.
            if (parent)
            {
                Destroy(trail.gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
            return;
        }
        if (target.GetComponentInChildren<MeshRenderer>().enabled)
        {
            trail.gameObject.SetActive(true);
        }
        else
        {
            trail.gameObject.SetActive(false);
        }
    }
}
