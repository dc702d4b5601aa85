using UnityEngine;

public class GestoreIngranaggi : MonoBehaviour
{
    public AudioClip suono;
    public float angolo;
    private float angoloFake;

    public Transform manovella;
    public Transform pernoManovella;
    public Transform[] ingranaggi;
    public float[] damping; //Attenuazione

    public float velocitaManovella;
    public float angoliSomma;
    public float oldAngolo;
    public Rigidbody2D manovellaRigid;
    public float sogliaSuono;
    private float timer;

    void Update()
    {
        // Damps the crank by 1% per frame, so how fast it slows depends on the frame rate.
        manovellaRigid.angularVelocity = manovellaRigid.angularVelocity * 0.99f;
        // Only clockwise (negative) spin is capped at 250 degrees per second; positive spin has no
        // cap.
        if(manovellaRigid.angularVelocity < -250) manovellaRigid.angularVelocity = -250;
            float angle = manovellaRigid.transform.localEulerAngles.z;
            // The crank angle is compared with the last frame's (angolo), so the gears turn by
            // how far the crank turned since then, the short way round across 0.
            float diff = Mathf.Abs(Mathf.DeltaAngle(angolo, angle));
            diff = Mathf.Abs(diff);
            velocitaManovella = diff;
            angolo = angle;

            angoliSomma += Mathf.Abs(Mathf.DeltaAngle(oldAngolo, angolo));
            
            oldAngolo = angolo;

            if(diff > sogliaSuono)
            {
                // The timer limits the click sound to one every 0.05 s while the crank stays past
                // the threshold.
                if (timer < 0)
                {
                    timer = 0.05f;
                    GetComponent<AudioSource>().PlayOneShot(suono);
                }
            }

            timer -= Time.deltaTime;

            //Ingranaggi: Ogni ingranamento sono 10 gradi
            for (int i = 0; i < ingranaggi.Length; i++)
            {
                // Each gear turns by the crank offset times its own damping factor, so damping
                // needs at least as many entries as ingranaggi.
                ingranaggi[i].transform.eulerAngles = new Vector3(0, 0, ingranaggi[i].transform.eulerAngles.z + (velocitaManovella * damping[i]));
            }
    }
}
