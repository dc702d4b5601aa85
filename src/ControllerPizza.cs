using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* 
 * File: PizzaController.cs
 * 
 * Descrizione: Il cuore del gioco. Qui ci sono tutti i riferimenti a pasta e condimenti e gestisce la transizione da un playstep all'altro
 * * nonchè la generale tabella di marcia e gli script chiave che inizializzano i codici di spalmatura di sugo, codici di pasta e spalmatura condimenti
 * * 
 */
public class ControllerPizza : MonoBehaviour
{
    /// <summary>
    /// These explicit values give the order of the play steps, from dough to tasting.
    /// </summary>
    public enum Modalita
    {
        Impasta = 0,
        Condisci = 1,
        Inforna = 2,
        Gusta = 3
    }
    [Header("Modalità")]
    public Modalita modalitaCorrente;

    [HeaderStackable("Fase 1: Impasto")]
    [SerializeField]
    private bool inspector_header_16;

    [Header("Impasto")]
    /*
     * Operazione riguardante le parti di Controllo Pasta
     */
    public PastaPizza scriptPastaPizza;

    /*
     * Attiva qunado viene premuto un bottone da parte dell'utente (via SIDEBaR)
     * * La sidebar ha un riferimento a qusto componente
     */
    public Transizione bottoneFineImpasto;

    /*
     * Attraverso un racast LongPressato , il nostro utente potrà deformare il lembo centrale della pasta
     */
    public GameObject triggerImpasto;

    /*
     * Materiale di riferimento della pizza 
     */
    public Material materialePizza;

    [Header("Fase 2: Connondimenti")]
    /*
     * Operazione riguardante le parti di Controllo condimenti
     */
    public CondimentiPizza scriptCondimenti;

    /*
     * Bottone che chiude la fase dei condimenti
     */
    public Transizione bottoneFineCondimento;

    /*
     * Bottone di condivisione
     */
    public Transizione bottoneShare;
    /*
     * Raycast per PowderBrush 
     */
    public GameObject triggerCondimenti;

    /*
     * SphereCollider del sugo
     */
    public SphereCollider triggerSugo;

    [Header("Fase 3: Inforna")]
    /*
     * Blocco della pizza spostato con la paletta
     */
    public Transform bloccoPizza;

    /*
     * Velocità dello slide del blocco pizza
     */
    public float velocitaInfornata;

    /*
     * Posizione finale del blocco pizza nel forno
     */
    public Transform posizioneFinaleBloccoPizza;

    /*
     * Velocità slide della fotocamera nella Scena finale
     */
    public float velocitaMovimentoCamera;

    /*
     * Tempo di cottura della pizza
     **/
    public float tempoDiCottura;

    /*
     * Posizione di Riferimento per l'Inforna
     */
    public Transform posizioneCameraInforna;

    /*
     * Perno della fotocamera, la cui rotazione iniziale viene memorizzata all'avvio
     */
    public Transform pernoCamera;

    /*
    * Riferimento al fumo della pizza bruciata . Parte in Scena Paletta
    */
    public ParticleSystem particelleFumo;

    public AudioClip suonoSlide;

    public AudioSource suonoFuoco;

    /// <summary>
    /// This is the camera pivot's local rotation, read once in Start before any phase can turn the
    /// pivot.
    /// </summary>
    private Quaternion posizioneCameraDefault;

    public bool canTap; // trigger per bloccare il raycast durante la transizione dall'uno stato all'altro

    private Vector3 posizioneInizialeBloccoPizza;


    /*
     * Passa la splatmap agli shader come texture globale
     */
    public void InizializzaSplatMap(RenderTexture splatmap)
    {
        // The property name must match the reference name in the shaders that sample the splat
        // map. Setting it globally makes the texture visible to every material without a
        // per-material assignment.
        Shader.SetGlobalTexture("Tex2D_46ec5公d61f45148a7b1941ed4c94d", splatmap);
    }


    /// <summary>
    /// Because Start returns IEnumerator, Unity runs it as a coroutine, so the code after the yield
    /// runs two seconds after the scene starts.
    /// </summary>
    public IEnumerator Start()
    {
        // inizializzazioni oggetti variazionali
        posizioneCameraDefault = pernoCamera.localRotation;

        // The world position of the pizza block is saved before the oven phase moves it.
        posizioneInizialeBloccoPizza = bloccoPizza.position;

        // The smoke starts stopped and is only meant to play during the oven scene.
        particelleFumo.Stop();

        // The dough script stays disabled for the first 2 seconds, so kneading input is ignored
        // until then.
        yield return new WaitForSeconds(2f);

        // inizializzazioni script esterni ad ora in in scena
        scriptPastaPizza.enabled = true; ;

        // From now on the kneading trigger's held touches reach the dough.
        triggerImpasto.GetComponent<Touchable>().eventi.onKeep.AddListener(scriptPastaPizza.OnKeep);


    }

    /*
     * In forno: il blocco pizza scivola alla sua posizione finale e la fotocamera lo segue;
     * cotta, scivola fuori per l'assaggio
     */
    public void Update()
    {
        if (modalitaCorrente == Modalita.Gusta)
            bloccoPizza.position = Vector3.MoveTowards(bloccoPizza.position, posizioneInizialeBloccoPizza, velocitaInfornata * Time.deltaTime);
        if (modalitaCorrente != Modalita.Inforna)
            return;
        bloccoPizza.position = Vector3.MoveTowards(bloccoPizza.position, posizioneFinaleBloccoPizza.position, velocitaInfornata * Time.deltaTime);
        pernoCamera.position = Vector3.Lerp(pernoCamera.position, posizioneCameraInforna.position, velocitaMovimentoCamera * Time.deltaTime);
    }

    /*
     * Metodo che avvia azioni utili a quando l'utente preme il bottone che lo rinvia a Connodimenti
     */
    public void PremiBottoneFineImpasto()
    {
        // The mode changes right away, while the toppings script is only turned on after the delay
        // in the coroutine.
        modalitaCorrente = Modalita.Condisci;
        StartCoroutine(FineImpastoCoroutine());
    }

    IEnumerator FineImpastoCoroutine()
    {
        // The dough script is told the step is over before the toppings script is enabled, so both
        // steps don't take input at the same time.
        scriptPastaPizza.onPlayerFinishCook = true;
        // This 1 s pause leaves room for the transition between the two play steps.
        yield return new WaitForSeconds(1f);
        scriptCondimenti.enabled = true; ;
    }

    /*
     * Metodo che avvia azioni utili a quando l'utente preme il bottone che lo rinvia all'Inforna
     */
    public void PremiBottoneFineCondimenti()
    {
        // The mode becomes Inforna immediately, and the toppings script is told to finish in the
        // coroutine.
        modalitaCorrente = Modalita.Inforna;
        StartCoroutine(FineCondimentiCoroutine());
    }

    IEnumerator FineCondimentiCoroutine()
    {
        scriptCondimenti.onPlayerFinishCook = true;
        yield return new WaitForSeconds(1f);

        // Cooked after tempoDiCottura, the pizza comes out to be tasted.
        yield return new WaitForSeconds(tempoDiCottura);
        modalitaCorrente = Modalita.Gusta;
    }

    /*
     * Condivide la pizza con lo screenshot del gioco
     */
    public void PremiBottoneShare()
    {
        FindObjectOfType<ShareMio>().Share();
    }
}
