using UnityEngine;

public static class TransformExtensionMethod
{
    public static void SetPositionY(this Transform trans, float y)
    {
        trans.position = new Vector3(trans.position.x, y, trans.position.z);
    }

    public static void changeZ(this Transform trans, float z)
    {
        trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, z);
    }

    /// <summary>
    /// Moves the transform to posizione, in its parent's space when locale, in the world otherwise.
    /// </summary>
    public static void ChangePosition(this Transform trans, Vector3 posizione, bool locale)
    {
        if (locale) trans.localPosition = posizione;
        else trans.position = posizione;
    }

    /// <summary>
    /// Turns the transform about z, by a lerp of t, so that its up points at the target moved by
    /// (offsetX, offsetY).
    /// </summary>
    public static void LookAt2D(this Transform trans, Vector3 bersaglio, float offsetX, float offsetY, float t)
    {
        Vector3 direzione = bersaglio + new Vector3(offsetX, offsetY, 0f) - trans.position;
        float angolo = Mathf.Atan2(direzione.y, direzione.x) * Mathf.Rad2Deg - 90f;
        trans.rotation = Quaternion.Lerp(trans.rotation, Quaternion.Euler(0f, 0f, angolo), t);
    }
}
