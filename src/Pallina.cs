/*
 * Plays suono through AudioManager whenever a 2D collision's relative speed exceeds sogliaRumore;
 * softer hits stay silent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pallina : MonoBehaviour
{
    public float sogliaRumore;
    public AudioClip suono;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude > sogliaRumore)
        {
            AudioManager.Instance.Play(suono);
        }
    }

}
