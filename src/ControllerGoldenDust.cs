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
       
      
    

    }

    public void OnPress(Tocco tocco)
    {
       

    }
}
