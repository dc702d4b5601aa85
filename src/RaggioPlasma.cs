using UnityEngine;
using UnityEngine.UI;

public class RaggioPlasma : MonoBehaviour
{

    [Range(0,1)] public float intensita; //Intensità (pari a 0, un raggio dritto; pari a 1, un raggio molto ondeggiante)
    [ReadOnly] public float offset; //Offset della curva lungo la lunghezza (Uguale per tutti i raggini e assegnato dal controller). Si usa per evitare problemi di "movimenti non naturali"
    public LineRenderer linea;  //LineRenderer attaccato al raggio (Il LineRenderer sarà quello che vedrà in final game il player)

    //Varie impostazioni
    public AnimationCurve[] curveDisponibili; //Curve disponibili per avere differenti tipi di raggi nello spazio (valori abbastanza randomici diciamo)

    public AnimationCurve curva; //Curva del raggio
    public AnimationCurve curvaLunghezza; //Fattore di moltiplicazione applicato ai valori della curva, che influisce sulla lunghezza
    public AnimationCurve curvaModificatoreDeformazione;
    public AnimationCurve curvaScalaAlone; //Fattore di moltiplicazione applicato ai valori della curva, che influisce sullo "scaling" della parte iniziale (alone) di un radiantis
    public int risoluzioneLinea = 35; //Punti della linea dell'ipotetica curva
    public Gradient gradiente; //Colori del raggio in final game

    public ControllerPlasmaBall controller;

    public Color coloreEvidenziato = Color.white; //Colore del raggio vicino a un dito
    public Color coloreNonEvidenziato = Color.white; //Colore del raggio a riposo

    //Colore del raggio, dato alla linea
    public Color colore
    {
        get => linea.startColor;
        set { linea.startColor = value; linea.endColor = value; }
    }

    //Impostazioni Clamp dei parametri
    public Vector2 intervalloLunghezzaLinea;
    [ReadOnly] public float lunghezzaLinea;
    public Vector2 intervalloGrandezzaAlone;
    [ReadOnly] public float grandezzaAlone;
    public Vector2 intervalloWidth;
    [ReadOnly] public float width;
    public Vector2 intervalloAmpiezza;
    [ReadOnly] public float ampiezzaOndeggiamento;
    public Vector2 intervalloVelocita;
    [ReadOnly] public float velocitaAnimazione;

    //Varibili per il nostro caro editor
    [SerializeField] [ButtonInspector] bool inspector_bottone_11; //Usato per bottone
    [ReadOnly] [SerializeField] float parametro; //Tempo interno dell'animazione (valori sempre da 0 a 1)
    private Vector3[] posizioniLinea = null;

    [ReadOnly] public bool isSeguendoDito; //E' l'arco elettrico attaccato a un dito?
    private Tocco toccoCheSeguo;
    [ReadOnly] public Vector3 posizioneIniziale; //Posizione Iniziale (nel senso che non è la posizione in cui si trova l'arco, ma è la posizione relativa a un punto centrale parametro per tutti gli archi elettrici)

    private bool lineaCreata; //Usata come assicurazione per evitare problemi dell'editor con il cameraRiflesso (effettivamente in Realtime il bool serve poco)

    #region MONOBEHAVIOUR
    private void Start()
    {
        if (linea == null)
        {
            Debug.LogError(name + " (Radiantis) non ha nessun Line Renderer a cui assegnarsi in Inspector e in automatico è stato disattivato!");
            enabled = false;
        }
    }

    #endregion
    #region FUNZIONI

    //Il raggio parte con il controller e con la sua intensità condivisa
    public void Inizializza(ControllerPlasmaBall controller, ToccoPlasmaBall tocco)
    {
        this.controller = controller;
        AggiornaIntensita(controller.intensitaTotale);
    }

    public void Distruggi()
    {
        Destroy(gameObject);
    }

    public Tocco PrendiTocco()
    {
        if (!isSeguendoDito) return null;
        return toccoCheSeguo;
    }

    public bool AssegnaTocco(Tocco tocco)
    {
        if (isSeguendoDito) return false;
        toccoCheSeguo = tocco;
        isSeguendoDito = true;
        // Locking the touch keeps other rays from claiming the same finger.
        tocco.isLocked = true;
        return true;
    }

    public void RimuoviTocco()
    {
        isSeguendoDito = false;
        // Must only be called while a touch is held; with no touch this dereferences null.
        toccoCheSeguo.isLocked = false;
        toccoCheSeguo = null;
    }

    private void CreaLinea()
    {

        if (!lineaCreata)
        {
            linea.positionCount = risoluzioneLinea;
            posizioniLinea = new Vector3[risoluzioneLinea];
            for (int i = 0; i < risoluzioneLinea; i++)
            {
                // Only created once; changing risoluzioneLinea afterwards does not resize the
                // arrays.
                posizioniLinea[i] = new Vector3(i, posizioneIniziale.y, posizioneIniziale.z);
            }
            lineaCreata = true;
        }
    }

    //Fa avanzare l'animazione del raggio e lo ridisegna
    public void Aggiorna(float deltaTime)
    {
        // Wraps the animation time into 0..1 so it never grows without bound.
        parametro = Mathf.Repeat(parametro + deltaTime * velocitaAnimazione, 1);
        linea.widthMultiplier = width;
        linea.colorGradient = gradiente;
        DisegnaCurva();
    }

    private void DisegnaCurva()
    {
        CreaLinea();

        float offsetLinea = posizioneIniziale.x - linea.transform.position.x;

        //Pulisce le posizioni prima di calcolare la nuova posizione
        for (int i = 0; i < posizioniLinea.Length; i++)
        {

            // Runs 0..1 along the line; a resolution of 1 divides by zero.
            float t = 1f * i / (posizioniLinea.Length - 1);



            // The half length grows with t, so the line starts at the offset point and widens
            // toward its end.
            float lunghezzaLineaMezzi = Mathf.Lerp(0, lunghezzaLinea / 2, t);

            // The same curve value drives both y and z, so the wave moves diagonally in the y-z
            // plane.
            Vector3 nuovoPunto = new Vector3(Mathf.Lerp(-lunghezzaLineaMezzi, lunghezzaLineaMezzi, t) + offsetLinea, posizioneIniziale.y + (curva.Evaluate(parametro + t + offset)) * ampiezzaOndeggiamento, posizioneIniziale.z + (curva.Evaluate(parametro + t + offset)) * ampiezzaOndeggiamento);

            float valoreCorrenteCurvaDeformazione = curvaModificatoreDeformazione.Evaluate(parametro + t + offset);

            // Positive deformation uses the controller's right offset and negative the left, so
            // the ray can bend unevenly on each side.
            float ampiezzaDeformazione = ((valoreCorrenteCurvaDeformazione) * lunghezzaLinea / 2) * (valoreCorrenteCurvaDeformazione >= 0 ? controller.offsetDestro : controller.offsetSinistro);
            nuovoPunto += new Vector3(0, 0, ampiezzaDeformazione);
            posizioniLinea[i] = nuovoPunto;

            // Runs inside the loop, so the renderer is updated once per point; only the final call
            // holds the full curve.
            linea.SetPositions(posizioniLinea);
        }
    }

    //Funzione brutale e cutter che viene usata per rendere graduale il cambio di posizione dei vari archi
    public void RaggiungiIntensita(float intensitaDaRaggiungere, float deltaTime, float velocitaLerp)
    {
        // Lerps from the controller's shared intensity rather than this ray's own, so all rays
        // converge on the same value.
        float intensitaDaManipolare = controller.intensitaTotale;
        float nuovaIntensita = Mathf.Lerp(intensitaDaManipolare, intensitaDaRaggiungere, deltaTime * velocitaLerp);
        AggiornaIntensita(nuovaIntensita);
    }

    //Assegna in base all'intensità i parametri
    public void AggiornaIntensita(float intensita)
    {
        this.intensita = intensita;
        lunghezzaLinea = Mathf.Lerp(intervalloLunghezzaLinea.x, intervalloLunghezzaLinea.y, intensita);
        grandezzaAlone = Mathf.Lerp(intervalloGrandezzaAlone.x, intervalloGrandezzaAlone.y, intensita);
        width = Mathf.Lerp(intervalloWidth.x, intervalloWidth.y, intensita);
        ampiezzaOndeggiamento = Mathf.Lerp(intervalloAmpiezza.x, intervalloAmpiezza.y, intensita);
        velocitaAnimazione = Mathf.Lerp(intervalloVelocita.x, intervalloVelocita.y, intensita);
    }
    #endregion
}
