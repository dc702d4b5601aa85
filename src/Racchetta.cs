using System.Collections.Generic;
using UnityEngine;

public class Racchetta : MonoBehaviour
{

    //Variabili che possono essere modificate in inspector
    [Tooltip("Spealare se la racchetta è controllata dalla CPU")]
    public bool CPU = false;
    [Range(0.0f, 1.0f)] public float difficoltaCPU = 1;
    [Header("Durante la corsa")] [Tooltip("Velocità effettiva della racchetta")][ReadOnly] public Vector3 velocita;
    public Parametri parametri;
    [Header("Parametri Racchetta")] public float altezzaRacchetta = 5;
    public Transform meshRacchetta;
    public float velocitaLerpMesh = 1;

    [Header("Gestures")]
    //Per le varie gestures dichiaro delle variabili che serviranno per il calcolo di velocita, direzione e spin nel momento in cui la racchetta verrà lanciata
    [Tooltip("Numero di SAMPLE del vettore di tiro")] public int numeroSampleVettoreTiro = 5;   
    public float secondiSuCuiFareIlSampling = 0.25f;
    public float angoloMassimoConsentitoGesture;
    private float tempoTraSample;
    private float timerSample;

    public List<Vector3> listaSampleVettoriTiro = new List<Vector3>();

    [Header("Da capire")] public PallinaPingPong pallina;

    //Variabili che verranno modificate a runtime
    private Transform myTransform;

    private Vector3 oldPosizione;
    private Vector3 posizione;

    public Parametri oldParametri;

    public int numeroSampleParametri;

    /// <summary>
    /// The direction the ball last left this racket in, and the racket speed it took at that hit;
    /// both written by the ball.
    /// </summary>
    [ReadOnly] public Vector3 direzionePrecedente;
    [ReadOnly] public float GetVelocita;

    private bool frameDispari = false;

    private void Start()
    {
        // Ends up as one sampling interval; the first OnKeep call only counts down from here, so
        // it waits this long before its first sample.
        timerSample = secondiSuCuiFareIlSampling / numeroSampleVettoreTiro; //Calcolo utile per fare il sampling

        myTransform = transform;
        posizione = myTransform.position;

        //Calcoliamo il tempo che ci serve per fare i vari sample, tempo che dipende dal numero di sample da usare e dal tempo a disposizione
        if (secondiSuCuiFareIlSampling == 0)
        {
            tempoTraSample = 0;
        }
        else
        {
            // With N samples spread over the window there are N-1 gaps: 0.25 s and 5 samples give
            // 0.0625 s between samples. A value of 1 for the sample count divides by zero here.
            tempoTraSample = secondiSuCuiFareIlSampling / (numeroSampleVettoreTiro - 1); //Arriva a -1 perchè verrà fatta il "primo save" durante il lancio
        }
    }

    //Il mesh della racchetta segue la racchetta in modo graduale per posizionarsi in modo corretto a schermo
    private void Update()
    {
        if (meshRacchetta == null || myTransform == null) return;

        Vector3 posizioneMesh = new Vector3(myTransform.position.x, altezzaRacchetta, myTransform.position.z);
        meshRacchetta.position = Vector3.Lerp(meshRacchetta.position, posizioneMesh, Time.deltaTime * velocitaLerpMesh);
    }

    //Update della racchetta, qui vengono fatti molti calcoli per poter capire spin, direzione e forza impressi dal player
    private void FixedUpdate()
    {
        if (CPU || pallina == null) return;

        myTransform = transform;
        oldPosizione = posizione;
        posizione = myTransform.position;

        oldParametri = parametri;
        // A zero step would make the velocity division below infinite, so the frame produces
        // all-zero parameters instead.
        if (Time.deltaTime == 0)
        {
            velocita = Vector3.zero;
            parametri = new Parametri
            {
                direzione = 0,
                potenza = 0,
                spin = 0
            };
        }
        else
        {
            // Velocity comes from the position change over one physics step, so the transform must
            // be moved before this runs.
            velocita = (posizione - oldPosizione) / Time.deltaTime;
            parametri = CalcolaParametri();
        }
        numeroSampleParametri++;
    }

    //Funzione per il calcolo dei parametri degli sample
    public Parametri CalcolaParametri()
    {
        if (pallina == null) return null;

        Parametri parametri = new Parametri();
        Vector3 normaleAPallina = pallina.transform.position - myTransform.position;

        float distanzaDallaPalla = normaleAPallina.magnitude;
        float ampiezzaMesh = meshRacchetta.GetComponent<MeshFilter>().sharedMesh.bounds.size.x * myTransform.localScale.x;
        // Speed is divided by 20, then clamped to 0..1.
        float velocitaNormalizzata = velocita.magnitude / 20;
        velocitaNormalizzata = Mathf.Clamp01(velocitaNormalizzata);

        // Spin is only 0 or 1: it is 1 when the ball is within half the mesh width of the paddle
        // centre.
        parametri.spin = distanzaDallaPalla > ampiezzaMesh / 2 ? 0 : 1;
        //Calcolo che serve a sapere se siamo sotto l'altezza della racchetta
        float valoreAltezzaRacchetta = pallina.transform.position.y - myTransform.position.y;
        // Power is zero or negative-clamped to zero whenever the ball is below the paddle, because
        // the height difference multiplies the speed before Clamp01.
        parametri.potenza = pallina.curvaAnimazione.Evaluate(Mathf.Clamp01(velocitaNormalizzata * valoreAltezzaRacchetta)) * pallina.modificatorePotenza;

        // This is a sideways vector, perpendicular to the swing and horizontal, with length half
        // the paddle width.
        Vector3 puntoInizioRacchetta = Vector3.Cross(velocita, Vector3.up).normalized * ampiezzaMesh / 2;
        // Projects the ball offset onto the sideways vector and clamps to -1..1; a still paddle
        // has zero length here, so direction falls back to 0.
        parametri.direzione = puntoInizioRacchetta.sqrMagnitude > 0 ? Mathf.Clamp(Vector3.Dot(normaleAPallina, puntoInizioRacchetta) / puntoInizioRacchetta.sqrMagnitude, -1f, 1f) : 0;

        return parametri;
    }

    //Disegna in scena i vettori di tiro raccolti
    public void OnDrawGizmos()
    {
        if (listaSampleVettoriTiro == null) return;

        Gizmos.color = Color.red;
        foreach (Vector3 sample in listaSampleVettoriTiro) Gizmos.DrawRay(transform.position, sample);
    }

    //Mentre il dito tiene la racchetta si raccolgono i sample del vettore di tiro
    public void OnKeep(Tocco tocco)
    {
        timerSample -= Time.deltaTime;
        if (timerSample > 0) return;
        timerSample = tempoTraSample;

        // A swipe that turns more than the allowed angle starts a new gesture, discarding the
        // older samples.
        if (listaSampleVettoriTiro.Count > 0 && Vector3.Angle(listaSampleVettoriTiro[listaSampleVettoriTiro.Count - 1], velocita) > angoloMassimoConsentitoGesture)
        {
            listaSampleVettoriTiro.Clear();
        }

        listaSampleVettoriTiro.Add(velocita);
        // Keeps only the most recent samples, oldest first, as a sliding window.
        if (listaSampleVettoriTiro.Count > numeroSampleVettoreTiro) listaSampleVettoriTiro.RemoveAt(0);
    }

    public void OnRelease(Tocco tocco)
    {
        listaSampleVettoriTiro.Clear();
        // Zero makes the next OnKeep take a sample immediately.
        timerSample = 0;
    }

    public Parametri PrendiParametriCollisione()
    {
        // Uses the last FixedUpdate result; it is only null before the first physics step.
        if (parametri != null) return parametri;
        return CalcolaParametri();
    }

    [System.Serializable]
    public class Parametri
    {
        public float spin;
        public float direzione;
        public float potenza;

        public void LogParametri()
        {
            Debug.Log("Spin: " + spin + " | Direzione: " + direzione + " | Potenza: " + potenza);
        }
    }
}
