using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;

public class ControllerHanoi : MonoBehaviour
{
    public int mosse;
    public int numeroDischi;
    public GameObject prefabDisco;
    public float lerpTocco;
    public bool canInput;
    public float distanzaVerticaleTraDischi;
    public Transform containerDischi;
    public Slider sliderDifficolta;
    public Text scrittaMosse;
    public AudioClip suonoApplauso;
    public AudioClip suonoErrore;
    public AudioClip suonoLegno;
    public float larghezzaTorre;
    public float altezzaDiscoSfilato;
    public TorreHanoi[] torri;

    /// <summary>
    /// PrendiDiscoDaTorre takes a parameter with this same name, which hides this field inside that
    /// method, so assign it through this.discoPreso there.
    /// </summary>
    public DiscoHanoi discoPreso;

    /// <summary>
    /// Start is a coroutine so the two-second wait can pass before the following steps run, without
    /// blocking the frame.
    /// </summary>
    IEnumerator Start()
    {
        

        yield return new WaitForSeconds(2f);

       
    }

    public void CreaTorre()
    {
      

    }

    public void SliderMosso(float numero)
    {
        
    }

    public void PrendiDiscoDaTorre(DiscoHanoi discoPreso)
    {
       
    }

    public void OnKeep(Tocco tocco)
    {
        


    }

    public void OnRelease(Tocco tocco)
    {
      

    }

    void AumentaMosse()
    {
       
    }

    void FineAnimazione()
    {
      
    }

    /// <summary>
    /// torreInCuiLasci is an int tower number, as is the value TrovaTorreDaCoordinataX returns,
    /// presumably matching positions in torri.
    /// </summary>
    bool MossaCorretta(DiscoHanoi disco, int torreInCuiLasci)
    {
        


        return true;
    }

    int TrovaTorreDaCoordinataX(float coordinata)
    {
        int coordinataTorre = 0;


        return coordinataTorre;
    }
}
