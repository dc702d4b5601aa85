using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* 
 * File: PiggyBankManager.cs
 * 
 * Descrizione: gestisce il salvadanaio. Raccoglie le monete inserite dall'utente e le sputa fuori, sbattendo gli occhi.
 * * 
 */
public partial class ControllerPiggyBank : MonoBehaviour
{
    [Header("Parametri")]

    /*
     * Numero di monete che ci sono nel salvadanaio (cioè quelle inserite dall'utente)
     */
    public int monete = 0;

    /*
     * Spinta verso l'alto della moneta sputata
     */
    public float potenzaRitornoMoneteInCampo;

    /*
     * Intensità e verso dello sputo di monete (quando il maiale è in fase di sputo)
     */
    public float potenzaSputo;

    [Header("PosizioneSputo")]

    /*
     * Punto massimo raggiungibile da una moneta che fuoriesce
     */
    public Transform limiteMassimoRetro;

    /*
     * Array delle monete che il salvadanaio può sputare
     */
    public Transform[] listaMonete;

    /*
     * Location dove le monete saranno istanziate
     */
    public Transform containerMonete;

    /*
     * Referimento al salvadanaio
     */
    public Transform salvadanaio;

    /*
     * Gli occhi del salvadanaio quando sputa
     */
    public GameObject occhioAperto;
    public GameObject occhioChiuso;

    /*
     * Punto da cui la moneta viene sputata
     */
    public Transform posizioneSputo;

    /*
     * Rotazione della mobneta quando sputata (verso la macchinetta)
     */
    public Transform rotazioneMonetaDritta;


    /*
     * Suoni gestiti sull'AudioSource del salvadanaio
     */
    public AudioClip[] suoniMaiale;

    /*
     * Monete inserite nel salvadanaio
     */
    [SerializeField]
    [ReadOnly]
    private List<GameObject> moneteInSalvadanaio;

    /*
     * Rigidbody delle monete
     */
    private Rigidbody[] listaMoneteRigid;

    /*
     * Indica il fatto che stia iniziando il processo di chiusura dell'occhio (dando così la possibilit aad altri metodi di non farlo ripartire)
     */
    private bool isChiudendoOcchio;

    private bool isSputando;

    private void Start()
    {
        InizializzaSalvadanaio();
    }

    /*
     * Il conteggio delle monete segue quelle inserite nel salvadanaio
     */
    private void Update()
    {
        monete = moneteInSalvadanaio.Count;
    }

    /*
     * Salvadanaio vuoto, occhi aperti
     */
    private void InizializzaSalvadanaio()
    {
        moneteInSalvadanaio = new List<GameObject>();
        listaMoneteRigid = new Rigidbody[listaMonete.Length];
        for (int i = 0; i < listaMonete.Length; i++)
            listaMoneteRigid[i] = listaMonete[i].GetComponent<Rigidbody>();
        occhioChiuso.SetActive(false);
        occhioAperto.SetActive(true);
    }

    /*
     * Fa iniziare la routine di sputo delle monete dal salvadanaio
     */
    public void SputaMoneta()
    {
        if (monete > 0)
        {
            StartCoroutine(SputaMonetaCoroutine());
        }
    }

    /*
     * Sputa una moneta dal salvadanaio (viene inviata una fisica molto violenta contro al muro)
     */
    IEnumerator SputaMonetaCoroutine()
    {
        // The flag stops a second tap from starting another spit before this one finishes, so only
        // one coin can be spat every 0.2 seconds.
        if (!isSputando)
        {
            isSputando = true;
            // The float from Random.Range is truncated to an int and used as an index into
            // listaMonete, so the array must not be empty.
            int random = (int)Random.Range(0.0f, listaMonete.Length - 1);
            // The coin is cloned from a template, parented under containerMonete and placed at the
            // spit point with no rotation.
            GameObject memoryTemporanea = Instantiate(listaMonete[random].gameObject, posizioneSputo.position, Quaternion.identity, containerMonete);
            // The clone is activated explicitly, so the template itself may be inactive in the
            // scene.
            memoryTemporanea.SetActive(true);
            // The coin gets an upward push plus a push along negative Z, with strengths set in the
            // inspector.
            memoryTemporanea.GetComponent<Rigidbody>().AddForce(new Vector3(0.0f, potenzaRitornoMoneteInCampo, -potenzaSputo));

            // This drops the oldest recorded coin. The list must hold at least one entry, even
            // though the check in SputaMoneta looks only at monete.
            moneteInSalvadanaio.Remove(moneteInSalvadanaio[0]);
            AudioSource speaker = this.GetComponent<AudioSource>();
            speaker.clip = suoniMaiale[0];
            speaker.Play();
            // The eye is closed only after this 0.2 s pause. Because isSputando stays true until
            // then, the pause also sets the fastest spit rate.
            yield return new WaitForSeconds(0.2f);
            ChiudiOcchio(0f);
            isSputando = false;
        }
    }

    /*
     * Quando una moneta è inserita
     */
    public void MonetaInserita(GameObject moneta)
    {
        moneteInSalvadanaio.Add(moneta);
        // Destroy only takes effect at the end of the frame, so the coin is hidden at once. The
        // list keeps a reference to the destroyed object.
        moneta.SetActive(false);
        Destroy(moneta);
    }

    /*
     * Chiude gli occhi per tot secondi (mentre il maiale sputa o quando l'utente preme il bottone di retro)
     */
    public void ChiudiOcchio(float secondi)
    {
        StartCoroutine(ChiudiOcchioCoroutine(secondi));
    }

    /*
     * Versione Coroutine di chiudi Occhio
     */
    IEnumerator ChiudiOcchioCoroutine(float secondi)
    {
        // The eyes close on every call, even while an earlier closing is still waiting to reopen
        // them.
        occhioAperto.SetActive(false);
        occhioChiuso.SetActive(true);

        // Only the first overlapping call schedules the reopening. Later calls just keep the eyes
        // closed until that first wait ends.
        if (!isChiudendoOcchio)
        {
            isChiudendoOcchio = true;
            // apre gli occhi dopo x secondi
            yield return new WaitForSeconds(secondi);
            occhioChiuso.SetActive(false);
            occhioAperto.SetActive(true);

            // necessario per far si che il metodo non possa ri-avviare la coroutine da capo prima della fine della tipologia di chiusura occhi precedente
            isChiudendoOcchio = false;
        }
    }
}
