using System.Collections;
using UnityEngine;

/// <summary>
/// The game's camera: glides from one pose to another.
/// </summary>
public class Telecamera : MonoBehaviour
{
    public float durataLerp = 1f;

    /// <summary>
    /// Moves the camera from inizio's position and rotation to fine's over durataLerp seconds.
    /// </summary>
    public void posLerp(Transform inizio, Transform fine)
    {
        StartCoroutine(PosLerpCoroutine(inizio, fine));
    }

    IEnumerator PosLerpCoroutine(Transform inizio, Transform fine)
    {
        for (float t = 0f; t < 1f; t += Time.deltaTime / durataLerp)
        {
            transform.SetPositionAndRotation(Vector3.Lerp(inizio.position, fine.position, t), Quaternion.Lerp(inizio.rotation, fine.rotation, t));
            yield return null;
        }
        transform.SetPositionAndRotation(fine.position, fine.rotation);
    }
}
