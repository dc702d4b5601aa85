/*
 * Saves myTransform's world rotation at Start and writes it back on every LateUpdate, undoing
 * rotation changes made earlier in the frame.
 */
using UnityEngine;
using FD.Dev;

[AddComponentMenu("Tools/Blocca rotazione")]
public class BloccaRotazione : MonoBehaviour
{
    public Transform myTransform;

    private Quaternion rotazioneIniziale;

    private void Start()
    {
        rotazioneIniziale = myTransform.rotation;
    }

    private void LateUpdate()
    {
        myTransform.rotation = rotazioneIniziale;
    }

    private void Reset()
    {
        myTransform = transform;
    }
}
