/*
 * Plays its clip at the world origin when a collider named "Player" hits it.
 */
using UnityEngine;
public class CannaBamboo : MonoBehaviour
{
    public float randomPitch;
    public float sogliaRumore;
    public float modificatoreVolume;
    public AudioClip suono;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.name == "Player")
        {
            AudioSource.PlayClipAtPoint(suono, new Vector3(0f, 0f, 0f));
        }
    }
}
