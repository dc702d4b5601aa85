/*
 * Writes a debug log line each time Unity calls OnParticleTrigger here.
 */
using UnityEngine;

public class ParticleTrigger : MonoBehaviour
{
    public AudioClip suono;
    
    void OnParticleTrigger()
    {
        Debug.Log("Particle");
    }
}
