using UnityEngine;

/// <summary>
/// A die: a shake of the device harder than sogliaShake throws it about (its Rigidbody takes the
/// shake as a change of velocity); its ColliderDado rattles it against the others through source.
/// </summary>
public class Dado : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] suoniRuzzle;
    public Rigidbody rigid;
    public float potenzaShake = 1f;
    public float sogliaShake = 1.5f;

    void Update()
    {
        Vector3 accelerazione = Input.acceleration;
        if (accelerazione.sqrMagnitude >= sogliaShake * sogliaShake)
            rigid.AddForce(accelerazione * potenzaShake, ForceMode.VelocityChange);
    }
}
