using UnityEngine;

/// <summary>
/// The fidget spinner: a finger moving round its centre turns it with it, so a flick leaves it
/// spinning at the finger's angular speed about its z axis, and friction slows it down.
/// </summary>
public class Spinner : MonoBehaviour
{
    [Tooltip("Gradi al secondo")]
    public float velocitaAngolare;
    [Tooltip("Parte della velocita' persa ogni secondo")]
    public float attrito = 0.2f;

    public void OnKeep(Tocco tocco)
    {
        Vector3 raggio = tocco.posizioneMondo - transform.position;
        if (raggio.sqrMagnitude < 0.0001f || Time.deltaTime <= 0f)
            return;
        float gradi = Vector3.SignedAngle(raggio - tocco.deltaPosizioneMondo, raggio, Vector3.forward);
        if (gradi != 0f)
            velocitaAngolare = gradi / Time.deltaTime;
    }

    void Update()
    {
        transform.Rotate(0f, 0f, velocitaAngolare * Time.deltaTime);
        velocitaAngolare *= Mathf.Max(0f, 1f - attrito * Time.deltaTime);
    }
}
