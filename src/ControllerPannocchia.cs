/*
 * Runs the corn-cob popping round. Start first waits until the level info holds total details and
 * the accelerometer is enabled, then counts the kernels the level asks for and shows the first
 * cob. The trigger's touch callbacks, all gated by canTap, move the active cob under the finger,
 * hide it on exit, and ask its Pannocchia script to pop corn while it moves. AumentaPunteggio
 * counts a popped cob and swaps in the next one through CambiaPannocchia; once the count equals
 * the number of total details, it shows the original cob and raises the win/lose event. Each swap
 * runs as a coroutine that hides the gameplay container and turns taps off across three one-second
 * pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ControllerPannocchia : MonoBehaviour
{

    public Transform triggerPannocchia;
    public TriggerPannocchia scriptTriggerPannocchia;

    /// <summary>
    /// Reassigned to the Pannocchia component of each newly spawned cob, so MuoviTrigger talks to
    /// the current cob.
    /// </summary>
    public Pannocchia scriptPannocchiaAttiva;
    private GameObject prefabPannocchia;
    private GameObject vecchiaPannocchia;
    /// <summary>
    /// Null until the first swap coroutine instantiates a cob after its first one-second pause.
    /// </summary>
    private GameObject pannocchiaAttiva;
    private GameObject containerGameplay;
    public Transform containerPannocchie;
    public GameObject pannocchiaOriginale;

    public int chicchiIniziali;

    // testo
    public Text scrittaPunteggio;

    // contatori punteggio
    public int pannocchieScoppiate;
    [ReadOnly]
    public int chicchiScoppiati;

    // permette il tap solo dopo il primo clic sul triggerPannocchia
    public bool canTap;

    // trigger dello sfondo
    public Touchable touchableSfondo;


    [Header("POP CORNS")]
    public GameObject prefabPopCorn;
    public Transform containerPopCorn;
    public Transform posizioneIniziale;
    public Transform posizioneFinale;
    public Transform direzioneCreazione;
    public float spessoreChicco;


    [ButtonInspector("crea_pop_corn", true, null)]
    [SerializeField] private bool inspector_bottone_13;

    /// <summary>
    /// Set in CambiaPannocchia and cleared only at the end of the coroutine, so any swap requested
    /// during the roughly three seconds of a swap is dropped.
    /// </summary>
    bool isCambiandoPannocchia;
    [ButtonInspector("cambia_pannocchia", true, null)]
    [SerializeField] private bool inspector_bottone_23;

    public IEnumerator Start()
    {
        foreach (Transform T in containerPannocchie)
        {
            Destroy(T.gameObject);
        }

        // The kernel count and the end-of-level check both read this array, so nothing proceeds
        // until it is filled.
        yield return new WaitUntil(() => Stato.infoLivello.total_details != null && Stato.infoLivello.total_details.Length > 0); ;

        PrendiChicchiIniziali();

        yield return new WaitUntil(() => Accelerometro.accelerometroAbilitato == true); ;

        pannocchiaOriginale.SetActive(false);

        // The first cob is cloned from the hidden original; the skin prefab set after
        // CambiaPannocchia is not used for it: the coroutine was handed the prefab chosen there.
        prefabPannocchia = pannocchiaOriginale;

        CambiaPannocchia();

        prefabPannocchia = Musica.DefinisciSkin("ss_pe", null, out _);
        CreaFilaPopCorn();

    }

    // prende le metrature di chicchi da generare. Sono variabili dentro ad Left (maggiori di zero). Total è la somma dei chicchi totali che gira la pannocchia
    public void PrendiChicchiIniziali()
    {

        // Sums total_details_left, read by the same index as total_details, skipping entries of
        // type 3. For example, types [1,3,2] with left [4,7,5] give 4+5=9 and the text "0/9".
        int totaleMassimo = 0;
        // On null, chicchiIniziali and the score text keep their previous values.
        if (Stato.infoLivello.total_details == null)
        {
            Debug.Log("not prendi chicchi iniziali");
            return;
        }

        Debug.Log("prendi chicchi iniziali" + Stato.infoLivello.total_details.Length);
        // scorri i total details 
        for (int i = 0; i < Stato.infoLivello.total_details.Length; i++)
        {
            Debug.Log("totale al paiolo " + Stato.infoLivello.total_details);
            if(Stato.infoLivello.total_details[i].type != 3)  
                totaleMassimo += Stato.infoLivello.total_details_left[i];
        }
        chicchiIniziali = totaleMassimo;
        scrittaPunteggio.text = $"{chicchiScoppiati}/{totaleMassimo}";
    }


    public void EntraTrigger(Tocco tocco)
    {
        if (!canTap)
            return;
        // Keeps the cob's current y, follows the touch on x, and fixes z at -1.
        scriptTriggerPannocchia.transformPannocchia.position = new Vector3(tocco.posizioneMondo.x, scriptTriggerPannocchia.transformPannocchia.position.y, -1);

        pannocchiaAttiva.SetActive(true);

        scriptTriggerPannocchia.posizioneOggetto0 = tocco.posizioneMondo;
    }
    public void EsciTrigger()
    {
        if (!canTap)
            return;
        pannocchiaAttiva.SetActive(false);
    }
    public void MuoviTrigger(Tocco tocco)
    {
        if (!canTap)
            return;
        scriptPannocchiaAttiva.CreaPopcorn(canTap);
    }

    /// <summary>
    /// The counter is raised before CambiaPannocchia, so the coroutine sees the new count. With 3
    /// details, the third pop gives 3, taps stay off after the new cob spawns, and the win path
    /// below runs.
    /// </summary>
    public void AumentaPunteggio()
    {
        pannocchieScoppiate++;
        CambiaPannocchia();
        Stato.AvanzaModalita();

        if (Stato.infoLivello.total_details.Length != pannocchieScoppiate)
        {
            // When cobs remain, this schedules PopConYaiba(0) one second later and skips the win
            // path.
            Utility.setTimeout(() => Cutscene.gui.PopConYaiba(0), 1f);
            return;
        }

        Debug.Log("mostra la pannocchia quando non resta nulla" + Stato.infoLivello.total_details.Length + " - " + pannocchieScoppiate);

        pannocchiaOriginale.transform.localScale = new Vector3(
            pannocchiaOriginale.transform.localScale.x * 3 / 3,
            pannocchiaOriginale.transform.localScale.y,
            pannocchiaOriginale.transform.localScale.z
        );
        pannocchiaOriginale.SetActive(true);


        GameplayEventListeners.instance.OnWinlose?.Invoke(Stato.modalitaCorrente);
    }

    // prende i chicchi scoppiati finora e completa l'animazione fino a q momento. Poi avvia l'animazione della nuova pannocchia
    public void CambiaPannocchia()
    {
        if (isCambiandoPannocchia)
            return;

        isCambiandoPannocchia = true;

        // Looked up by name on every swap; it stays hidden until the coroutine's final step.
        containerGameplay = GameObject.Find("CONTAINER GAMEPLAY");
        containerGameplay.SetActive(false);

        vecchiaPannocchia = pannocchiaAttiva;
        Musica.DefinisciSkin(Stato.infoLivello, out prefabPannocchia);
        // Falls back to the hidden original cob when the skin lookup yields no prefab.
        if(!prefabPannocchia)
            prefabPannocchia = pannocchiaOriginale;
        StartCoroutine(CambiaPannocchiaCoroutine(prefabPannocchia));


    }
    /// <summary>
    /// The parameter shadows the field, so reassigning the field after the coroutine starts does
    /// not change which prefab it spawns.
    /// </summary>
    private IEnumerator CambiaPannocchiaCoroutine(GameObject prefabPannocchia)
    {
        // disabilita il trigger
        SetCanTap(false);

        // in pausa 1 sec
        #region pausa secondo
        float t = 1;
        // Counts down with Time.deltaTime, so the pause follows Time.timeScale and does not end
        // while it is zero.
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return null;
        }
        #endregion

        // Unity's bool conversion is false for both a null and an already destroyed cob.
        if (vecchiaPannocchia)
        {
            AudioManager.Instance.VachedilloXS.transform.position = vecchiaPannocchia.transform.position + Vector3.left * 5;
            Transform.Destroy(vecchiaPannocchia);
        }

        // setta la nuova come attiva
        pannocchiaAttiva = Transform.Instantiate(prefabPannocchia, containerPannocchie);
        pannocchiaAttiva.transform.localScale = new Vector3(
            pannocchiaAttiva.transform.localScale.x * 3 / 3,
            pannocchiaAttiva.transform.localScale.y,
            pannocchiaAttiva.transform.localScale.z
        );
        pannocchiaAttiva.transform.parent = containerPannocchie;
        //capita il fatto che la rotazione non gliela dà abbastanza presto all'istanziazione
        pannocchiaAttiva.transform.rotation = prefabPannocchia.transform.rotation;

        // The new cob spawns 12 units to the right of its instantiated position.
        pannocchiaAttiva.transform.position += new Vector3(12, 0, 0);
        scriptPannocchiaAttiva = pannocchiaAttiva.GetComponent<Pannocchia>();

        if(Musica.descaleDa[1] != "")
        {
            // The two-argument Vector3 sets the z scale to 0.
            pannocchiaAttiva.transform.localScale = new Vector3(1.5f, 1.5f);
            pannocchiaAttiva.transform.position += new Vector3(2, 2, 0);
        }

        // Destroy takes effect at the end of the frame and nothing has yielded since it was
        // called, so the old cob's position is still readable here.
        if (vecchiaPannocchia)
            AudioManager.Instance.VachedilloXS.transform.position = vecchiaPannocchia.transform.position + Vector3.left * 1;
        AudioManager.Instance.VachedilloXS.Stop();
        AudioManager.Instance.VachedilloXS.Play();
        AudioManager.Instance.VachedilloXS.volume = 0.7f;

        // in pausa 1 sec
        #region pausa secondo
        t = 1;
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return null;
        }
        #endregion
        AudioManager.Instance.VachedilloXS.volume = 1;

        // se ce n'è un'altra, abilita il trigger
        if (pannocchieScoppiate < Stato.infoLivello.total_details.Length)
            SetCanTap(true);

        // in pausa 1 sec
        #region pausa secondo
        t = 1;
        while (t > 0)
        {
            t -= Time.deltaTime;
            yield return null;
        }
        #endregion


        isCambiandoPannocchia = false;

        containerGameplay.SetActive(true);
    }

    /// <summary>
    /// Keeps the tap flag and the background touchable in step.
    /// </summary>
    private void SetCanTap(bool val)
    {
        canTap = val;
        touchableSfondo.enabled = val;
    }
}
