using UnityEngine;
using UnityEngine.Purchasing;
using System;
using Object = System.Object;

public class ControllerPaperShred : MonoBehaviour
{
    [Header("SUONO")]
    public float sogliaMovimentoPerSuono; // il mouse deve muoversi almeno di questa distanza al secondo
    public float velocitaLerpSuono; // lerp dell'audioSource

    public float velocitaConsumoFoglio; // in secondi quanto ci vuole a mangiarsi una carta intera (quando messa sopra lo shredder)
    public float velocitaTritatutto;
    public float velocitaLerpFoglioInMano;
    public Modalita modalitaAttuale;

    public int numeroFogliNellaRisma;
    public Vector2 intervalloRitardoRiempimento;
    public float ritardoRiempimento;
    [Range(0, 1)] public float riempimentoSerbatoio;
    public bool isFoglioCaricato;
    [Range(0, .172f)] public float progressoFoglio;
    [Header("OGGETTI")]
    public Transform posizioneFoglioFinale; // nel cilindro, dove viene messa la carta
    public Touchable triggerAccensione;
    public Touchable triggerCollider;
    public Material materialeCarta;
    public Material materialeCartaPerTerra;

    public Transform[] tritatutti;
    public ParticleSystem particelle;
    public Transform rotazioneFoglioAppoggiato;
    public Transform rotazioneFoglioPreso;
    public Transform socketShredder;
    public Transform socketShredderFinito;
    public GameObject prefabFoglio;

    public AudioSource suonoShredder;
    public AudioClip[] suonoFoglioPreso;
    public AudioClip[] suonoFoglioMesso;
    public AudioClip[] suonoFoglioInMano;

    [ReadOnly] public FoglioShredder foglioInMano;
    [ReadOnly] public FoglioShredder foglioInShredder;
    [ReadOnly] public int foglioCorrente;

    public FoglioShredder[] rismaFogli;

    private bool canTap;
    private Tween tweenAudio; // tween del suono
    private Tween tweenRiempimento;
    public enum Modalita
    {
        PrendiFoglio,
        MettiFoglio,
        TritaFoglio,
    }

    private float incrementoCartacciaPerFoglio;
    /// <summary>
    /// Clears shredder pieces left from a previously loaded scene, then builds the whole stack
    /// hidden at the shredder socket and shows only the current sheet.
    /// </summary>
    void Start()
    {
        triggerCollider.gameObject.layer = LayerMask.NameToLayer("UI");
        // eliminazione in caso di scena precedentemente caricata
        foreach (Transform T in tritatutti)
        {
            Destroy(T.gameObject);
        }
        tritatutti = new Transform[0];

        CambiaModalita(modalitaAttuale);

        rismaFogli = new FoglioShredder[numeroFogliNellaRisma];
        for (int i = 0; i < numeroFogliNellaRisma; i++)
        {
            rismaFogli[i] = Instantiate(prefabFoglio, socketShredder.position, socketShredder.rotation).GetComponent<FoglioShredder>();
            rismaFogli[i].gameObject.SetActive(false);
        }

        // Per-sheet fill increment for the bin; OnValidate recomputes it whenever the sheet count
        // changes in the editor.
        incrementoCartacciaPerFoglio = Utility.Map(0, numeroFogliNellaRisma, 0, 1, 1, true);


        rismaFogli[foglioCorrente].gameObject.SetActive(true);


        AggiornaRiempimento(riempimentoSerbatoio);


        foglioInMano = rismaFogli[foglioCorrente];

        Musica.DefinisciSkin("ss_ps");
    }

    void Update()
    {
        // se c'è il foglio in mano, aggiorna la posizione e rotazione visto che segue il puntatore

        // /!\aggiornamento del materiale e delle vertici trasformato da MonoBehaviour a funzioni statiche chiamate solo quando necessario/!\

        // vertici
        if (foglioInMano)
        {
            // avvia il codice per la trasformazione delle vertici se non è già avviato (un bool per suono doppio duplica poi la funzione dentro al FoglioShredder)
            if (!foglioInMano.avviato)
                foglioInMano.AvviaFoglio();

            // While touched, the sheet eases toward the pointer at the depth of the grabbed pose;
            // otherwise it eases back to the resting pose. Both use frame-rate scaled lerp.
            Touchable touchable = foglioInMano.GetComponent<Touchable>();
            if (touchable.tocco != null) // muove verso il tocco
            {
                Vector3 posizioneInSchermo = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.WorldToScreenPoint(rotazioneFoglioPreso.position).z), Coordinate = Camera.main.ScreenToWorldPoint(posizioneInSchermo);
                foglioInMano.transform.position = Vector3.Lerp(foglioInMano.transform.position, Coordinate, velocitaLerpFoglioInMano * Time.deltaTime);
                foglioInMano.transform.rotation = rotazioneFoglioPreso.rotation;
            }
            else // resta fermo
            {
                foglioInMano.transform.position = Vector3.Lerp(foglioInMano.transform.position, rotazioneFoglioAppoggiato.position, velocitaLerpFoglioInMano * Time.deltaTime);
                foglioInMano.transform.rotation = rotazioneFoglioAppoggiato.rotation;
            }

            // suono
            Utility.SuonaClipInArray(suonoFoglioInMano, suonoShredder);

            // aggiornamento progressBar in base a dove si trova la carta
            float distanza = Vector2.Distance(foglioInMano.transform.position, posizioneFoglioFinale.position);
            if (foglioInMano.movimento)
            {
                // Maps distance to the target from 0 to 56 onto the 0 to 0.172 progress range, the
                // same upper bound as the field's slider.
                progressoFoglio = Utility.Map(0, 56, 0, 0.172f, distanza);
            }

            // arrivato a destinazione
            if (Vector3.Distance(foglioInMano.transform.position, posizioneFoglioFinale.position) < 0.05f)
            {
                OnKeepTriggerFoglio(null);
                foglioInMano = null;
                canTap = true;

                Outfits.SetTutorialHand(null);
            }
            else
                canTap = false;

            particelle.Stop();
        }
        else if (foglioInShredder) // c'è un foglio che micromangia
        {
            particelle.Play();
        }
        else if (rismaFogli[foglioCorrente].transform.position != socketShredder.position)
        {
            // rimette il foglio nella risma
            rismaFogli[foglioCorrente].transform.position = socketShredder.position;
        }

        // quando è 0, è fermo e non fluttua
        if (progressoFoglio > 0)
        {
            float posizioneParaboloide = foglioInMano ? foglioInMano.transform.position.z : rotazioneFoglioAppoggiato.position.z;
            Utility.ParaboloidePaperShred(posizioneParaboloide, progressoFoglio > 0 ? rotazioneFoglioAppoggiato.position : foglioInMano.transform.position, progressoFoglio);
            Utility.setMaterialProgress(progressoFoglio, foglioCorrente);
        }

        foreach (Transform T in tritatutti)
        {
            T.transform.position = Vector3.Lerp(T.position, tritatutti[0].position, Time.deltaTime * velocitaTritatutto);
        }

        // evita ij include degli shader
        Utility.setMaterialWorldsDeclaration();
        Utility.LateUpdate(Time.deltaTime);

    }
    #region trigger foglio
    public void OnPressTriggerFoglio(Tocco tocco)
    {


        // cambio foglio avendo cliccato il foglio
        if (foglioInMano && modalitaAttuale == Modalita.PrendiFoglio)
        {
            foglioInMano.transform.parent = rotazioneFoglioAppoggiato;
            foglioInMano.movimento = false;
            foglioInMano.movimento = false;
            foglioInMano.GetComponent<Touchable>().anchors = new RectTransform[0];

            // suono
            Utility.PlayUI(suonoFoglioMesso, suonoShredder);
        }


        Touchable triggerFoglio = tocco.touchable;

        // effettua un cambio del foglio se: un cambio è stato effettuato, è avvenuto su di un foglio e siamo in modalità "prendi foglio"
        bool isCambioFoglio = !Outfits.IsDemoRunning() && (triggerFoglio.timeUp || triggerFoglio.timeDown || triggerFoglio.dist) && modalitaAttuale == Modalita.PrendiFoglio;

        if (!isCambioFoglio)
            return;

        Outfits.DisableTutorial();

        // The swap is delayed by 0.1 s, so triggerFoglio is read after that delay.
        StartCoroutine(WaterSortScene.ExecuteAfterSeconds(0.1f, () =>
        {
            // cambio foglio principale
            Toddler.setPaperShredFoglioPos(foglioCorrente, false);
            foglioInMano = triggerFoglio.GetComponent<FoglioShredder>();
            foglioInMano.movimento = true;
            foglioInMano.movimento = true;
            foglioInMano.transform.parent = rotazioneFoglioAppoggiato;
            Toddler.setPaperShredFoglioPos(foglioCorrente, true);

            canTap = false;

            foglioInMano.transform.position = socketShredder.position;

            // suono
            Utility.PlayUI(suonoFoglioPreso, suonoShredder);
        }));


    }
    public void OnKeepTriggerFoglio(Tocco tocco)
    {
        Outfits.DisableTutorial();

        if (tocco == null)
        {
            return;
        }
        #region suono
        // indentifica se c'è stata una variazione significativa del posizionamento del mouse (almeno di sogliaMovimentoPerSuono), in tal caso abilita il suono. Piano piano lo silenzia
        // Sound restarts only when the touch moved farther than the threshold between samples; a
        // running fade is reset to full volume so it does not stack.
        if (tocco.deltaPosizioneMondo.magnitude > sogliaMovimentoPerSuono)
        {
            // evita il play all'infinito
            if (tweenAudio != null)
            {
                suonoShredder.volume = 1;
                tweenAudio.Reset();
            }

            // Each tween step lowers the volume by 0.01, so repeated movement keeps it up and
            // stillness fades it out.
            tweenAudio = Utility.tweenStart(0.25f, () =>
            {
                suonoShredder.volume -= 0.01f;
            });

        }
        #endregion
    }
    public void OnReleaseTriggerFoglio(Tocco tocco)
    {
        Outfits.DisableTutorial();
    }
    #endregion

    #region trigger shredder
    /// <summary>
    /// Pressing the shredder while it is ready to shred starts it on the sheet laid in it.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        if (modalitaAttuale != Modalita.TritaFoglio || foglioInMano)
            return;
        foglioInShredder = rismaFogli[foglioCorrente];
        suonoShredder.volume = 1;
        suonoShredder.Play();
    }
    /// <summary>
    /// While held, the shredder eats the sheet in velocitaConsumoFoglio seconds, pulling it toward
    /// socketShredderFinito; then the next sheet comes.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        if (!foglioInShredder)
            return;
        progressoFoglio = Mathf.Min(progressoFoglio + Time.deltaTime / velocitaConsumoFoglio * 0.172f, 0.172f);
        foglioInShredder.transform.position = Vector3.Lerp(posizioneFoglioFinale.position, socketShredderFinito.position, progressoFoglio / 0.172f);
        if (progressoFoglio >= 0.172f)
            FoglioFinito();
    }
    /// <summary>
    /// Release on the shredder advances modes: holding a sheet in pick-up goes to placing, and an
    /// empty hand in placing goes to shredding.
    /// </summary>
    public void OnRelease(Tocco tocco)
    {
        // cambio modalità
        if (modalitaAttuale == Modalita.PrendiFoglio && foglioInMano)
        {
            modalitaAttuale = Modalita.MettiFoglio;
            return;
        }
        if (modalitaAttuale == Modalita.MettiFoglio && !foglioInMano)
        {
            modalitaAttuale = Modalita.TritaFoglio;

            if (triggerAccensione) { triggerAccensione.GetComponent<SpriteRenderer>().color = Color.white; }

            //fade-alpha backgroundUIPaper
            UIPapershred.hideBackgroundUIPaper();
            //end fade-alpha backgroundUIPaper
            return;
        }
    }
    /// <summary>
    /// Raises the bin level and moves to the next sheet; once the last sheet is shredded, the
    /// stack ends.
    /// </summary>
    private void FoglioFinito()
    {
        foglioInShredder = null;
        suonoShredder.Stop();
        modalitaAttuale = Modalita.MettiFoglio;

        // verifica per il serbatoio: crescita in base al numero di fogli
        riempimentoSerbatoio += incrementoCartacciaPerFoglio;
        AggiornaRiempimento(riempimentoSerbatoio);

        if (foglioCorrente < (numeroFogliNellaRisma - 1))
        {
            progressoFoglio = 0;

            foglioCorrente++;
            foreach (FoglioShredder fs in rismaFogli)
            {
                fs.gameObject.SetActive(false);
            }
            rismaFogli[foglioCorrente].gameObject.SetActive(true);

            foglioInMano = rismaFogli[foglioCorrente];

            return;
        }

        RismaFinita();

    }
    #endregion

    private void RismaFinita()
    {
        // tutorial
        CombinazioniPaperSort.alchimiaPapershred.SetProgress(1, true);
        Anime.Indefinito(4);

        // clear
        foreach (var T in GameObject.FindObjectsOfType<SpriteRenderer>())
        {
            if (T.gameObject.GetComponent<FoglioShredder>() == null && (T.tag == "WS_Paper") && T.gameObject.activeSelf)
            {
                Utility.DisableObjToPaper(T.transform, 0.2f);
            }
        }


        Debug.Log("levelclear dopo papershred");
        // The transition index is one less than the chances value in the loaded settings asset.
        ScaloneTransition.PlayTransition2((int)Resources.Load<WSVariablesSettings>("variables").chances - 1);

        triggerCollider.enabled = false;
    }

    // serbatoio ammonitore
    public void CambiaModalita(Modalita modalita)
    {
        modalitaAttuale = modalita;
    }
    /// <summary>
    /// Applied after roughly 17 frames' worth of the current frame time; fill 0 to 1 maps to cutoff
    /// height -2 to -1.658402, so 0.5 gives about -1.829.
    /// </summary>
    public void AggiornaRiempimento(float valore)
    {
        // modifica l'altezza del cono fino al valore 'valore', poi genera quel cono
        StartCoroutine(WaterSortScene.ExecuteAfterSeconds(17f * Time.deltaTime, () =>
        {
            Utility.setCutoffHeightReal(Utility.Map(0, 1, -2f, -1.658402f, valore));
        }));
    }

    #region funzioni standard
    private void OnValidate()
    {
        incrementoCartacciaPerFoglio = Utility.Map(0, numeroFogliNellaRisma, 0, 1, 1, true);
    }
    #endregion
}
