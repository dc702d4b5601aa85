using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerBowling : MonoBehaviour
{
    [Header("Dati configurabili")]
    //potenza con cui  la palla perde velocità nel tempo
    public float potenzaEffetto;

    //potenza massima dell'effetto
    public float potenzaEffettoMassima;

    // forza applicata ad ogni frame per spingere la palla avanti
    public float spintaCostante;

    //datta in secondi che il round deve durare
    public float durataInSecondiDelRound;

    // variazione massima tra la retta del tiro e la posizione del swipe, in x aumenta verso destra, in y aumenta verso l'alto
    public float massimaAmpiezzaOrizzontale;

    //dati per il lancio
    public float velocitaLerpPalla; //velocità con cui la palla ritorna nella posizione iniziale dopo il lancio
    public float potenzaLancio; //potenza da applicare al rigidbody della palla quanto swippo
    public Vector2 intervalloPotenzaLancio; // la potenza di swipo viene mappata in un interval di float

    [Header("Dati di stato")]
    [ReadOnly]
    public int round; // round attuale della partita
    [ReadOnly]
    public int tiro; // tiro attuale del round
    [ReadOnly]
    public bool pallaPresa; // indicazione se la palla è stata presa
    [ReadOnly]
    public bool pallaLanciata; // indicazione se la palla è stata lanciata
    [ReadOnly]
    public bool canTap; //indicazione che sarà possibile da una certa ampiezzatocco  la zona del lancio

    [Header("Oggetti di gioco")]
    public Rigidbody pallaRigid; // il rigidbody della palla
    public Transform posizionePallaIniziale; // posizione iniziale della palla prima del lancio
    public Transform containerBirilli; // contiene tutti i birilli, è rimasto un'aaacolo artefacto del vecchio brute force dove dovevo spawnare tutti i birilli
    public Transform lineaLancio; // linea da cui la palla può virare a destra e sinistra
    public Transform lineaFineLancio; // linea in cui la palla deve terminare la sua corsa obbligatoriamente
    public Transform fugaSinistra; // trasform nell'orizzondte per la fuga della palla verso sinistra
    public Transform fugaDestra; // trasform nell'orizzondte per la fuga della palla verso destra

    public AudioClip[] suoniPallaToccaTerra;

    //dati di gioco
    public Transform[] birilli; // l'array di tutti i birilli

    //dati attuali del birillo
    private Rigidbody[] birilliRigid; // l'array con tutti i rigidbody dei birilli
    [ButtonInspector("RimuoviBirilliCaduti")]
    [SerializeField] bool inspector_bottone_29;
    private Vector3[] posizioniInizialiBirilli; // l'array con tutte le posizioni iniziali dei birilli

    //inizializzazione all'avvio del gioco
    void Start()
    {
        // disabilito il collider della palla finché non viene lanciata
        pallaRigid.GetComponent<BoxCollider>().enabled = false;
        pallaRigid.useGravity = false;

        round = 1;
        tiro = 1;
        PrendiBirilli();

        // mi creo un array di rigidbody dei birilli per velocizzare le opereazioni durante la partita
        birilliRigid = new Rigidbody[birilli.Length];
        for (int i = 0; i < birilli.Length; i++)
        {
            birilliRigid[i] = birilli[i].GetComponent<Rigidbody>();
        }

        // salvo nell'array le posizioni iniziali dei birilli
        posizioniInizialiBirilli = new Vector3[birilli.Length];
        for (int i = 0; i < posizioniInizialiBirilli.Length; i++)
        {
            // Local positions relative to the parent are stored, so the same values are valid
            // again once pins are put back under containerBirilli.
            posizioniInizialiBirilli[i].x = birilli[i].transform.localPosition.x;
            posizioniInizialiBirilli[i].y = birilli[i].transform.localPosition.y;
            posizioniInizialiBirilli[i].z = birilli[i].transform.localPosition.z;
        }

        //per sicurezza faccio il reset della palla
        RiportaPalla();

        StartCoroutine(NuovoTiroCoroutine());
    }

    // cattura i birilli e riempie l'array
    private void PrendiBirilli()
    {
        // The order of birilli follows the hierarchy order of the Birillo components;
        // posizioniInizialiBirilli and birilliRigid are indexed in that same order.
        Birillo[] trovati = containerBirilli.GetComponentsInChildren<Birillo>();
        birilli = new Transform[trovati.Length];
        for (int i = 0; i < trovati.Length; i++)
        {
            birilli[i] = trovati[i].transform;
        }
    }

    // effetto a palla, viene chiamata ogni fixedframe, apllica la forza per spingere la palla, e modifica la forza con cui la palla farà ruotare l'oggetto
    private void FixedUpdate()
    {
        // se è stata presa la palla e viene applicata la forza per lanciare la palla non è stata ancora lanciata, allora porta la palla al punto di partnza
        if (!pallaLanciata)
        {
            pallaRigid.velocity = Vector3.zero;
            pallaRigid.angularVelocity = Vector3.zero;
            // Runs until a throw starts: velocities are zeroed each fixed step and the ball eases
            // toward the start point, covering a fraction fixedDeltaTime * velocitaLerpPalla of
            // the remaining gap (0.02 * 5 = 10% per step).
            pallaRigid.MovePosition(Vector3.Lerp(pallaRigid.transform.localPosition, posizionePallaIniziale.localPosition, Time.fixedDeltaTime * velocitaLerpPalla));
            return;
        }

        // applico la forza nello spazio locale del birilli
        pallaRigid.velocity = pallaRigid.transform.forward * spintaCostante;

        // e frenaggio della palla, la palla andrà perdendo intensità dell'effetto avvicinandosi verso la fine della corsa
        potenzaEffetto = Mathf.Lerp(0, potenzaEffettoMassima, Time.fixedDeltaTime);
        // The spin eases toward a spin about the ball's right axis by fixedDeltaTime per step, so
        // the effect builds up over many steps instead of jumping at once.
        pallaRigid.angularVelocity = Vector3.Lerp(pallaRigid.angularVelocity, pallaRigid.transform.right * potenzaEffetto, Time.fixedDeltaTime);
    }

    // Rimette la palla al punto di inizio
    private void RiportaPalla()
    {
        // metto la palla nel punto iniziale
        pallaRigid.transform.localPosition = posizionePallaIniziale.localPosition;
        // resetto le velocità della palla
        pallaRigid.velocity = Vector3.zero;
        pallaRigid.angularVelocity = Vector3.zero;
        pallaLanciata = false;
    }

    // Mostra cosa si vede a video e aspetta un tocco prima di lanciare la palla
    private IEnumerator NuovoTiroCoroutine()
    {

        // riporto la palla nel punto iniziale
        RiportaPalla();

        //se c'era il complimento la palla era stata disattivata, la riattivo
        pallaRigid.transform.GetChild(0).gameObject.SetActive(true);

        canTap = false;
       
        // Input stays locked for 0.15 s after the ball is reset, so the touch that ended the
        // previous throw does not start a new one.
        yield return new WaitForSeconds(0.15f);

        canTap = true;


    }

    private IEnumerator CambiaRoundCoroutine()
    {

        //set i birilli caduti a posizioni originali

        for (int i = 0; i < birilli.Length; i++)
        {
            if (birilli[i].parent != null)
            {
                // Only pins still under a parent are put back in place; fallen pins are left where
                // they are.
                birilli[i].localPosition = posizioniInizialiBirilli[i];
            }
        }
        yield return null;

        // tutti i birilli di nuovo in piedi per il nuovo round
        yield return StartCoroutine(RimettiTuttiBirilli());
        round++;
        tiro = 1;
    }
    // mette tutti i birilli in piedi
    public IEnumerator RimettiTuttiBirilli()
    {
        // nascondo tutti i birilli attuali
        for (int i = 0; i < birilli.Length; i++)
        {
            birilli[i].gameObject.SetActive(false);
        }
        yield return null;

        for (int i = 0; i < birilli.Length; i++)
        {
            // Each pin is replaced by a copy, so the copy starts out at rest; the copy is put back
            // under the container, which also marks it as standing again.
            var birillo = Instantiate(birilli[i].gameObject);
            Destroy(birilli[i].gameObject);
            birillo.SetActive(true);
            birillo.transform.parent = containerBirilli.transform;
            birillo.transform.localPosition = posizioniInizialiBirilli[i];
            birillo.transform.localEulerAngles = Vector3.zero;
            // Scale is forced to 0.35 because the copy takes the scale of the copied pin, which
            // may have changed.
            birillo.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
            birilli[i] = birillo.transform;

            // One pin is placed per physics step so the new pins are not all added to the
            // simulation in the same step.
            yield return new WaitForFixedUpdate();
        }

        // Rebuilding the array from the container must leave the hierarchy order unchanged for the
        // stored positions to keep matching the same indices.
        PrendiBirilli();

        for (int i = 0; i < posizioniInizialiBirilli.Length; i++)
        {
            posizioniInizialiBirilli[i].x = birilli[i].transform.localPosition.x;
            posizioniInizialiBirilli[i].y = birilli[i].transform.localPosition.y;
            posizioniInizialiBirilli[i].z = birilli[i].transform.localPosition.z;
        }
        yield return new WaitForFixedUpdate();
    }


    /// <summary>
    /// Returns the pins that are still standing; can also be run from the inspector button declared
    /// above.
    /// </summary>
    public List<Transform> RimuoviBirilliCaduti()
    {
        // lista dei birilli che son in piedi
        List<Transform> birilliInPiedi = new List<Transform>();

        for (int i = 0; i < birilli.Length; i++)
        {
            if (birilli[i].parent != null) birilliInPiedi.Add(birilli[i]);
        }

        // set nella posizione iniziale di tutti i birilli che sono ancora in piedi
        for (int i = 0; i < birilli.Length; i++)
        {

            if (birilli[i].parent != null)
            {
                for (int j = 0; j < birilliInPiedi.Count; j++)
                {
                    if (birilli[i] != birilliInPiedi[j]) continue;

                    birilli[i].localPosition = posizioniInizialiBirilli[i];
                }
            }
        }

        // ritorno la lista dei birilli rimasti in piedi
        return birilliInPiedi;
    }

    // metodo per la pressione continua del pulsante per tirare la palla
    public void Lancia(Vector3 direzione)
    {
        // Collider and gravity stay off while the ball waits at the start point and are switched
        // on only here, so the ball cannot hit pins or fall before it is thrown.
        pallaRigid.GetComponent<BoxCollider>().enabled = true;
        pallaRigid.useGravity = true;

        // gestisco la pressione verticale del swipe
        Vector3 direzionePotenza = direzione;
        // The vertical part of the swipe is clamped into intervalloPotenzaLancio (x = minimum, y =
        // maximum); with an interval of (0.5, 2) a swipe of 3 gives 2 and one of 0.1 gives 0.5.
        if (direzionePotenza.y < intervalloPotenzaLancio.x)
            direzionePotenza.y = intervalloPotenzaLancio.x;
        if (direzionePotenza.y > intervalloPotenzaLancio.y)
            direzionePotenza.y = intervalloPotenzaLancio.y;

        Debug.Log("Lancio locale!");
        // applico la potenza di lancio in locale
        pallaRigid.AddForce(pallaRigid.transform.forward * potenzaLancio * direzionePotenza.y);
        StartCoroutine(CoroutinePostLancio());
    }

    IEnumerator CoroutinePostLancio()
    {
        // Timeline after a throw: ball hidden and non-physical after 1 s, pins counted after a
        // further 3.1 s, about 4.1 s in total.
        yield return new WaitForSeconds(1f);

        // disablito la palla
        pallaRigid.transform.GetChild(0).gameObject.SetActive(false);
        pallaRigid.GetComponent<BoxCollider>().enabled = false;
        pallaRigid.useGravity = false;

        yield return new WaitForSeconds(2.1f);

        yield return new WaitForSeconds(1f);
        // disablito i box collider dei birilli
        List<Transform> birilliInPiedi = PrendiBirilliInPiedi();
        // Only the pins still standing get their Box component turned off.
        for (int j = 0; j < birilli.Length; j++) if (birilliInPiedi.Contains(birilli[j])) birilli[j].GetComponent<BoxCollider>().enabled = false;

        // comunico la fine del lancio
        UiManager.Instance.FinishBowling(birilliInPiedi.Count);

        // senza birilli in piedi si cambia round, altrimenti si passa al tiro successivo
        if (birilliInPiedi.Count == 0)
            yield return StartCoroutine(CambiaRoundCoroutine());
        else
            tiro++;
        StartCoroutine(NuovoTiroCoroutine());
    }

    private List<Transform> PrendiBirilliInPiedi()
    {
        Debug.Log("Debug-IN PIEDI");
        List<Transform> lista = new List<Transform>();
        // Same standing test as IsInPiedi, applied to every pin.
        for (int i = 0; i < birilli.Length; i++) if (birilli[i].parent != null) lista.Add(birilli[i]);
        return lista;
    }

    private int NumeroBirilliInPiedi()
    {
        int birilliInPiedi = 0;
        // conto i birilli ancora in piedi
        for (int i = 0; i < birilli.Length; i++) if (birilli[i].parent != null) birilliInPiedi++;

        return birilliInPiedi;
    }

    public bool IsInPiedi(Transform birillo)
    {
        return birillo.transform.parent != null;
    }

    public int PrendiIndiceBirillo(Transform birillo)
    {
        for (int i = 0; i < birilli.Length; i++)
            if (birilli[i] == birillo) return i;
        // -1 means the transform is not one of the current pins.
        return -1;
    }

    public bool IsCaduto(Transform birillo)
    {
        return birillo.transform.parent == null;
    }

    public void OnPress(Tocco tocco)
    {
        if (!canTap) return;
    }

    public void OnKeep(Tocco tocco)
    {
       
        if (!canTap) return;
        // canTap is cleared before launching so a held touch cannot fire the ball twice; it is set
        // again only by NuovoTiroCoroutine.
        canTap = false;

        pallaLanciata = true;

        // mando messaggio di lancio al controller
        Lancia(tocco.direzioneDaInizioTocco);
    }

    public void OnRelease(Tocco tocco)
    {
        if (!canTap) return;
    }

    public void OnExit(Tocco tocco)
    {
    }

    public void OnSwipe(Tocco tocco)
    {
    }
    
    private void OnDrawGizmos()
    {
        //GIzmos lunghezza della pista
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(lineaLancio.position, lineaLancio.localScale.y);
        Gizmos.DrawWireSphere(lineaFineLancio.position, lineaFineLancio.localScale.y);

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(lineaLancio.position, lineaFineLancio.position);

        // gizmos dei birilli
        if (birilli.Length == 0) PrendiBirilli();
        for (int i = 0; i < birilli.Length; i++)
        {
            if (birilli[i] == null) continue;

            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(posizionePallaIniziale.localPosition + new Vector3(0, 1, 30 - 8), 0.3f); //posizione palla iniziale

            // linee aiuto per la visualizzazione delle note nei birilli
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(birilli[i].position + new Vector3(0.25f, 1f, 1f), birilli[i].position + new Vector3(0.25f, -1f, 1f));
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(birilli[i].position - new Vector3(0.25f, 1f, 1f), birilli[i].position - new Vector3(0.25f, -1f, 1f));
        }
    }
}
