/*
 * Plays sounds for a physics block: a random knock on impact faster than sogliaRumore, and a slide
 * sound while it touches something at sogliaSlide speed or more. With noVibrazione set, it also
 * pins its height to distanza above the parent every frame, leaving x and z free.
 */
using UnityEngine;

public class CubettoLegno : MonoBehaviour
{
    public Rigidbody2D rigid;
    public Transform parent;
    public Transform trans;

    [Range(0, 2)]
    public float modificatoreVolume=1;
    public bool noVibrazione;
    public float distanza;

    public AudioClip[] suoniCubetto;
    public AudioClip suonoSlide;

    float slideTime;

    public float sogliaSlide;
    public float sogliaRumore;

    private void Update()
    {
        if (noVibrazione)
        {
            Vector3 currentPos = trans.position;
            currentPos.y = parent.position.y + distanza;
            trans.position = currentPos;

        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (rigid.velocity.magnitude > sogliaRumore)
        {
            int casuale = Random.Range(0, suoniCubetto.Length);
            AudioManager.Instance.Play(suoniCubetto[casuale], volume: modificatoreVolume);
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (rigid.velocity.magnitude >= sogliaSlide)
        {
            // Zero means no slide is being timed. After 0.5 s of sliding the sound plays and the
            // timer restarts, so a long slide repeats it about twice a second.
            if (slideTime == 0)
            {
                slideTime = Time.time;
            }

            else
            {
                if (Time.time - slideTime >= 0.5f)
                {
                    AudioManager.Instance.Play(suonoSlide);
                    slideTime = 0;
                }

            }
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (rigid.velocity.magnitude >= sogliaSlide)
        {
            slideTime = 0;
        }
    }
}
