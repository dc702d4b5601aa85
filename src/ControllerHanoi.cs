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
    /// Coins the variant with coins leaves unpaid: a tower counts as complete without its discs
    /// numbered above numeroDischi minus these.
    /// </summary>
    public int monetineDaPagare;

    int torreDiPartenza;

    /// <summary>
    /// Start is a coroutine so the two-second wait can pass before the following steps run, without
    /// blocking the frame.
    /// </summary>
    IEnumerator Start()
    {
        canInput = false;
        sliderDifficolta.value = numeroDischi;

        yield return new WaitForSeconds(2f);

        CreaTorre();
    }

    /// <summary>
    /// A new game: every disc off the pegs, numeroDischi discs stacked on the first peg, moves at 0.
    /// </summary>
    public void CreaTorre()
    {
        foreach (Transform disco in containerDischi)
            Destroy(disco.gameObject);
        foreach (TorreHanoi torre in torri)
            torre.listaDischi = new DiscoHanoi[torre.posizioniDischi.Length];
        discoPreso = null;
        torri[0].PopolaTorre(numeroDischi);
        foreach (DiscoHanoi disco in torri[0].listaDischi)
            if (disco != null)
                Posiziona(torri[0], disco);
        mosse = 0;
        scrittaMosse.text = mosse.ToString();
        canInput = true;
    }

    /// <summary>
    /// The difficulty slider sets how many discs, and starts again.
    /// </summary>
    public void SliderMosso(float numero)
    {
        numeroDischi = (int)numero;
        CreaTorre();
    }

    /// <summary>
    /// A peg was pressed: its top disc is taken.
    /// </summary>
    public void PremutoSuTorre(TorreHanoi torre)
    {
        if (!canInput || this.discoPreso != null)
            return;
        torreDiPartenza = torre.numeroTorre;
        PrendiDiscoDaTorre(torre.PrendiDiscoInCima());
    }

    /// <summary>
    /// Lifts the disc taken above the pegs; an empty peg gives nothing and the error sound.
    /// </summary>
    public void PrendiDiscoDaTorre(DiscoHanoi discoPreso)
    {
        if (discoPreso == null)
        {
            AudioManager.Instance.Play(suonoErrore);
            return;
        }
        this.discoPreso = discoPreso;
        Vector3 posizione = discoPreso.transform.position;
        discoPreso.transform.position = new Vector3(posizione.x, altezzaDiscoSfilato, posizione.z);
        AudioManager.Instance.Play(suonoLegno);
    }

    /// <summary>
    /// The disc taken follows the finger sideways, above the pegs.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        if (discoPreso == null)
            return;
        Vector3 posizione = discoPreso.transform.position;
        discoPreso.transform.position = new Vector3(Mathf.Lerp(posizione.x, tocco.posizioneMondo.x, lerpTocco), altezzaDiscoSfilato, posizione.z);
    }

    /// <summary>
    /// The disc goes on the peg under it if the move is allowed (one move more), otherwise back
    /// where it came from with the error sound.
    /// </summary>
    public void OnRelease(Tocco tocco)
    {
        if (discoPreso == null)
            return;
        int torre = TrovaTorreDaCoordinataX(discoPreso.transform.position.x);
        if (MossaCorretta(discoPreso, torre))
        {
            if (torre != torreDiPartenza)
                AumentaMosse();
            AudioManager.Instance.Play(suonoLegno);
        }
        else
        {
            torre = torreDiPartenza;
            AudioManager.Instance.Play(suonoErrore);
        }
        torri[torre].AggiungiDisco(discoPreso);
        Posiziona(torri[torre], discoPreso);
        discoPreso = null;
        FineAnimazione();
    }

    void AumentaMosse()
    {
        mosse++;
        scrittaMosse.text = mosse.ToString();
    }

    /// <summary>
    /// After a move: every disc in order on a peg other than the first is the win, with applause.
    /// </summary>
    void FineAnimazione()
    {
        for (int i = 1; i < torri.Length; i++)
        {
            int dischi = 0;
            foreach (DiscoHanoi disco in torri[i].listaDischi)
                if (disco != null)
                    dischi++;
            if (dischi == numeroDischi && torri[i].ControllaSeCompleta())
            {
                canInput = false;
                AudioManager.Instance.Play(suonoApplauso);
            }
        }
    }

    /// <summary>
    /// torreInCuiLasci is an int tower number, as is the value TrovaTorreDaCoordinataX returns,
    /// presumably matching positions in torri. A disc may go on an empty peg or on a bigger disc.
    /// </summary>
    bool MossaCorretta(DiscoHanoi disco, int torreInCuiLasci)
    {
        foreach (DiscoHanoi inCima in torri[torreInCuiLasci].listaDischi)
            if (inCima != null)
                return inCima.numeroDisco > disco.numeroDisco;

        return true;
    }

    /// <summary>
    /// The peg nearest the x given.
    /// </summary>
    int TrovaTorreDaCoordinataX(float coordinata)
    {
        int coordinataTorre = 0;
        for (int i = 1; i < torri.Length; i++)
            if (Mathf.Abs(torri[i].transform.position.x - coordinata) < Mathf.Abs(torri[coordinataTorre].transform.position.x - coordinata))
                coordinataTorre = i;

        return coordinataTorre;
    }

    /// <summary>
    /// Puts a disc on its slot of the peg.
    /// </summary>
    void Posiziona(TorreHanoi torre, DiscoHanoi disco)
    {
        disco.transform.position = torre.rootBase.TransformPoint(torre.posizioniDischi[torre.listaDischi.Length - 1 - disco.numeroPosizione]);
    }
}
