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
        palleRimanentiIniziali = palleRimanenti;
        posizioniCausaliPiene = new bool[posizioniCasuali.Length];
        canTap = false;
    }

    /// <summary>
    /// The balls' pool is ready: the first scene is built.
    /// </summary>
    public void PoolSystemPronto()
    {
        CreaScena();
    }

    /// <summary>
    /// Throws a ball from the camera through the point touched; the last ball ends the round.
    /// </summary>
    public void LanciaPallina(Tocco tocco)
    {
        if (!canTap || isCambiandoScena || palleRimanenti <= 0)
            return;
        GameObject pallina = poolSystemPallina.Istanzia(telecamera.position);
        pallina.GetComponent<Rigidbody>().velocity = Camera.main.ScreenPointToRay(tocco.posizioneSchermo).direction * velocitaLancioPalle;
        palleRimanenti--;
        scrittaPalleRimanenti.text = palleRimanenti.ToString();
        if (palleRimanenti == 0)
            PalleFinite();
    }

    public void CreaScena()
    {
        StartCoroutine(CreaScenaCoroutine());
    }

    /// <summary>
    /// Puts bottles and goblets, chosen at random, on random free places (at least one, at most
    /// one a place) and gives back every ball.
    /// </summary>
    IEnumerator CreaScenaCoroutine()
    {
        isCambiandoScena = true;
        numeroOggetti = Random.Range(1, posizioniCasuali.Length + 1);
        for (int i = 0; i < numeroOggetti; i++)
        {
            int posizione;
            do
                posizione = Random.Range(0, posizioniCasuali.Length);
            while (posizioniCausaliPiene[posizione]);
            posizioniCausaliPiene[posizione] = true;
            Instantiate(Random.Range(0, 2) == 0 ? prefabBottiglia : prefabCalice, posizioniCasuali[posizione].position, posizioniCasuali[posizione].rotation, container);
        }
        oggettiRotti = 0;
        palleRimanenti = palleRimanentiIniziali;
        scrittaPalleRimanenti.text = palleRimanenti.ToString();
        yield return null;
        isCambiandoScena = false;
        canTap = true;
    }

    public void ResettaScena()
    {
        StartCoroutine(ResettaScenaCoroutine());
    }

    /// <summary>
    /// Behind the curtain the objects left are cleared and a new scene is built.
    /// </summary>
    IEnumerator ResettaScenaCoroutine()
    {
        isCambiandoScena = true;
        canTap = false;
        AnimazioneCambiaScena();
        yield return new WaitForSeconds(1f);
        foreach (Transform oggetto in container)
            Destroy(oggetto.gameObject);
        posizioniCausaliPiene = new bool[posizioniCasuali.Length];
        sipario.SetActive(false);
        CreaScena();
    }

    /// <summary>
    /// No balls left: the scene starts over.
    /// </summary>
    public void PalleFinite()
    {
        canTap = false;
        ResettaScena();
    }

    /// <summary>
    /// The curtain comes down over the scene while it changes.
    /// </summary>
    public void AnimazioneCambiaScena()
    {
        sipario.SetActive(true);
    }

    /// <summary>
    /// An object broke (its glass calls this): the sound of glass, and once every object of the
    /// scene is broken a new scene comes.
    /// </summary>
    public void RompiOggetto()
    {
        oggettiRotti++;
        AudioManager.Instance.Play(suoniVetro, channel: -1);
        if (oggettiRotti >= numeroOggetti)
            ResettaScena();
    }
}
