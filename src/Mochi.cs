using Kino;
using UnityEngine;
using UnityEngine.Events;

public class Mochi : MonoBehaviour
{
    public SquashStretch squashStretch;
    public ParticleSystem particelleMochi;
    public MeshRenderer myRenderer;

    //5 secondi
    public void Mangia()
    {
        // Attiva runs 5 seconds later; each call queues another run.
        Invoke("Attiva", 5);
    }

    public void Attiva()
    {
        GetComponent<MotionBlur>().enabled = true;
        squashStretch.enabled = true;
        myRenderer.enabled = true;
        Invoke("Attiva2", 5);

    }
}
