/*
 * On a collision whose relative speed exceeds sogliaRumore, plays a random clip from suoni and,
 * unless noVibrazione is set, vibrates the device.
 */
using UnityEngine;

public class Rumore3D : MonoBehaviour
{
    public AudioClip[] suoni;
    public float sogliaRumore;
    public bool noVibrazione;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > sogliaRumore)
        {
            AudioManager.Instance.Play(suoni[UnityEngine.Random.Range(0, suoni.Length)]);

            if (!noVibrazione)
                Handheld.Vibrate();
        }
    }
}
