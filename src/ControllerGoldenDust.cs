using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;

/// <summary>
/// Touch effect that pairs the particella system and the suoniDust clips with the musica source.
/// </summary>
public class ControllerGoldenDust : MonoBehaviour
{
    public AudioSource musica;
    public ParticleSystem particella;
    public AudioClip[] suoniDust;


    // Start is called before the first frame update
    public void Start()
    {
        // The music plays from the start; the dust waits for a touch.
        particella.Stop();
        musica.Play();
    }

    /// <summary>
    /// A touch scatters the dust where the finger is, with one of the chimes over the music.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        particella.transform.position = tocco.posizioneMondo;
        particella.Play();
        musica.PlayOneShot(suoniDust[Random.Range(0, suoniDust.Length)]);
    }
}
