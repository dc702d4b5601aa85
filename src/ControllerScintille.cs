/*
 * Drifts and spins a firework holder, lets a touch drag steer it, and reacts to events raised by
 * its ordigno. OnEnable picks a random direction. Start subscribes to the ordigno, sets its type
 * and randomises speed and sound. Update moves and spins the holder each frame until the ordigno
 * goes out. When the ordigno is thrown away completely, the handlers are removed and Start runs
 * again with a flat direction.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ControllerScintille : MonoBehaviour
{ 
    [Header("Spawn")]
    public int ordignoDaSpawnare;
    public float velocitaMovimento;
    public float velocitaRotazione;
    public OrdignoPirotecnico ordigno;
    public ParticleSystem particelleFumo;
    public AudioSource suono;
    private Vector3 direzione;
    private bool isOrdignoInCampo;


    void OnEnable()
    {
        // Random.value lies in [0,1], so each component falls in [-1,1].
        direzione = new Vector3(Random.value * 2f - 1f, Random.value * 2f - 1f, Random.value * 2f - 1f);
    }

    private void OnDisable()
    {
        // Destroy takes effect at the end of the frame, so indexing by childCount still reaches
        // every child.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    void Start()
    {
        ordigno.OnSpento += OrdignoSpento;
        ordigno.OnGettatoViaCompletamente += OrdignoButtatoViaCompletamente;
        // The int is cast straight to the enum, so it must match a TipoOrdigno member.
        ordigno.Inizializza((OrdignoPirotecnico.TipoOrdigno)ordignoDaSpawnare);
        // Movement speed falls in [0,0.1] and rotation in [1,11] degrees per second.
        velocitaMovimento = Random.value / 10f;
        velocitaRotazione = 1 + Random.value * 10f;

        // Volume falls in [0.5,1] and pitch in [0.9,1.025].
        suono.volume = Random.value / 2 + 0.5f;
        suono.pitch = Random.value / 8 + 0.9f;
        suono.Play();

        isOrdignoInCampo = true;
        // With a local scale of 2 and a speed of 0.05, a unit component becomes 0.5 and then
        // 0.025.
        direzione.x /= (transform.localScale.x);
        direzione.y /= (transform.localScale.y);
        direzione.z /= (transform.localScale.z);
        direzione *= velocitaMovimento;
    }

    public void OnPress(Tocco tocco)
    {
        // The first grandchild grows to scale 5 while pressed, and OnRelease sets it back to 1.
        ordigno.transform.GetChild(0).GetChild(0).transform.localScale =
            new Vector3(5f, 5f, 5f);
    }

    void Update()
    {
        if (isOrdignoInCampo)
        {
            // The step is fixed per frame and is not multiplied by Time.deltaTime, unlike the
            // rotation below.
            transform.Translate(-direzione);
            // Spins about the first child's forward axis.
            transform.Rotate(transform.GetChild(0).forward, velocitaRotazione * Time.deltaTime);
        }
    }

    public void OnKeep(Tocco tocco)
    {
        ZonaTouch zona = tocco.zonaTouch;
        // Steering happens only when both this touch and the previous one have a zone, and the
        // previous zone allows redirection.
        if (zona == null || tocco.toccoPrecedente == null || tocco.toccoPrecedente.zonaTouch == null ||
            tocco.toccoPrecedente.zonaTouch.ridefinisciDirezioneScintille == false)
        {
            return;
        }

        // The larger horizontal delta sets x. For a delta of (0.2, 0, -0.5), x becomes 0.5 before
        // the division. z is still taken from z below.
        if (Mathf.Abs(tocco.deltaPosizioneMondo.x) > Mathf.Abs(tocco.deltaPosizioneMondo.z))
        {
            direzione.x = tocco.deltaPosizioneMondo.x;
        }
        else
        {
            direzione.x = -tocco.deltaPosizioneMondo.z;
        }
        
        direzione.x /= zona.distanzaDivisoreX;
        direzione.y = tocco.deltaPosizioneMondo.y / zona.distanzaDivisoreY;
        direzione.z = tocco.deltaPosizioneMondo.z / zona.distanzaDivisoreZ;
    }

    public void OnRelease(Tocco tocco)
    {
        ordigno.transform.GetChild(0).GetChild(0).transform.localScale =
            new Vector3(1f, 1f, 1f);
    }

    void OrdignoSpento()
    {
        // Clears the shared flag before the ordigno burns out and movement stops.
        QualityManager.Instance.isOrdignoInAria = false;
        
        ordigno.BruciaTutto();
        isOrdignoInCampo = false;
        particelleFumo.Stop();
    }


    void OrdignoButtatoViaCompletamente()
    {
        // A new flat direction with no y component, then Start again; the handlers come off
        // first, as Start subscribes them anew.
        direzione = new Vector3(Random.value * 2f - 1f, 0f, Random.value * 2f - 1f);
        ordigno.OnSpento -= OrdignoSpento;
        ordigno.OnGettatoViaCompletamente -= OrdignoButtatoViaCompletamente;
        Start();
    }
}
