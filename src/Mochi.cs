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
        // The eaten mochi is hidden; Attiva shows it again 5 seconds later, and each call queues
        // another run.
        myRenderer.enabled = false;
        Invoke("Attiva", 5);
    }

    public void Attiva()
    {
        GetComponent<MotionBlur>().enabled = true;
        squashStretch.enabled = true;
        myRenderer.enabled = true;

    }
}
