using DarkTonic.MasterAudio;
using System.Collections;
using UnityEngine;

public class ControllerGlassBreaker : MonoBehaviour
{
    /// <summary>
    /// canTap, numeroOggetti and isCambiandoScena are shown in the Inspector only for watching at
    /// runtime; ReadOnly stops them being edited there.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    bool canTap;
    [Header("Fotocamera centrale che laserve come referimento")]
    public Transform telecamera;
    public PoolSystem poolSystemPallina;
    public float velocitaLancioPalle;
    [Header("Container vuoto dove verranno messi gli oggetti")]
    public Transform container;
    public int oggettiRotti;
    public GameObject prefabBottiglia;
    public GameObject prefabCalice;
    public AudioClip[] suoniVetro;
    public Transform[] posizioniCasuali;
    /// <summary>
    /// Holds one flag per entry of posizioniCasuali, so the two arrays must keep the same length
    /// and share indices.
    /// </summary>
    bool[] posizioniCausaliPiene;
    public TextMesh scrittaPalleRimanenti;
    public GameObject sipario;
    [ReadOnly]
    [SerializeField]
    int numeroOggetti;
    [ReadOnly]
    [SerializeField]
    bool isCambiandoScena;
    public int palleRimanenti;
    /// <summary>
    /// Holds the starting shot count apart from palleRimanenti, so the two can be kept as separate
    /// values.
    /// </summary>
    int palleRimanentiIniziali;
    [ButtonInspector]
    [SerializeField] bool inspector_bottone_20;
    void Start()
    {

    }





    public void PoolSystemPronto()
    {


    }

    public void LanciaPallina(Tocco tocco)
    {

    }

    public void CreaScena()
    {

        
    }

    IEnumerator CreaScenaCoroutine()
    {
        yield return null;
    }

    public void ResettaScena()
    {
       
       
    }

    IEnumerator ResettaScenaCoroutine()
    {
        yield return null;
    }

    public void PalleFinite()
    {
      
    }

    

    public void AnimazioneCambiaScena()
    {
      
     
    }



    public void RompiOggetto()
    {


    }

    
}
