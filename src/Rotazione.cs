using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotazione : MonoBehaviour
{
    [Tooltip("Se falso, il movimento avviene solo in edit-mode, con un attivazione automatica, tramite il bottone nascosto OneShot")]
    public bool isPlaying;

    [Space]
    [Tooltip("Io credevo che in Unity non esistevano le private variables, ma pare che quella di sotto sia proprio una private variable")]
    public bool timeIndipendent;
    public enum TipoRotazione { Lineare, Curva }
    [Space]
    [Tooltip("Il tipo di rotazione")]
    public TipoRotazione tipoRotazione = TipoRotazione.Lineare;
    [Space]
    [Tooltip("Velocità con la quale l'oggetto ruota, se il tipo di rotazione è LINEARE")]
    [EnableIf("tipoRotazione=Lineare")]
    public float velocita = 1;
    [SerializeField]
    [Tooltip("Asse rispetto al quale ruota l'oggetto")]
    [OnValueChanged("SetAsseRotazione")]
    [EnableIf("tipoRotazione=Lineare")]
    private Asse asseRotazione;
    [Tooltip("Curva di animazione che determina la rotazione dell'oggetto se il tipo di rotazione è CURVA")]
    [EnableIf("tipoRotazione=Curva")]
    public AnimationCurve curva;
    [Tooltip("Tempo di pausa tra il termine dell'ultima animazione e l'inizio della prossima")]
    [EnableIf("tipoRotazione=Curva")]
    public float pausaTraAnimazioni = 0;
    [Tooltip("Offset di partenza della curva, rispetto al tempo di inizio della curva")]
    [EnableIf("tipoRotazione=Curva")]
    [RangeStackable("0f, 1f")]
    public float offsetAnimazione = 0;
    [Tooltip("Gradi di rotazione di ciascuno degli assi in rotazione")]
    [EnableIf("tipoRotazione=Lineare")]
    public Vector3 rotazione = new Vector3(0, 90, 0);
    [Tooltip("Assegna il sistema di coordinate nel quale far ruotare l'oggetto:\nLocal -> rotazione rispetto al proprio sistema di coordinate\nWorld -> rotazione rispetto al mondo di Unity")]
    [EnableIf("tipoRotazione=Lineare")]
    public Space coordinateLocali = Space.World;
    [ReadOnly]
    [RangeStackable("0f, 1f")]
    public float percentualeProgresso;
    [SerializeField, ButtonInspector("PlayOneShot", "Play")]
    [EnableIf("isPlaying=false")]
    [Space]
    private bool inspector_bottone_PlayOneShot;
    [SerializeField, HeaderStackable("Comandi"), EnableIf("isPlaying=false")]
    [Space]
    private bool inspector_header_67;
    [SerializeField, HeaderStackable("Eventi animazione"), EnableIf("isPlaying=false")]
    private bool inspector_header_6s;
    [Reordable]
    public EventoAnimazione[] eventiAnimazione;
    [ButtonInspector("AggiungiEvento", "Aggiungi evento"), SerializeField, EnableIf("isPlaying=false")]
    private bool inspector_bottone_54;

    private Transform trans;

    private float currentKeyframe = 0;
    private float oldKeyframe = 0;

    private Vector3 asse;
    private float tempo = 0;
    private float deltaTime = 0;
    private float valoreParametro = 0;
    private float oldPercentualeProgresso;

    private bool animazioneOneShotConclusa;

    private float timerPausaTraAnimazioni = 0;

    private bool IsRotazioneCurva()
    {
        return tipoRotazione == TipoRotazione.Curva;
    }

    private void AggiungiEvento()
    {
        EventoAnimazione[] eventi = new EventoAnimazione[eventiAnimazione.Length + 1];

        for (int i = 0; i < eventiAnimazione.Length; i++)
            eventi[i] = eventiAnimazione[i];
        eventi[eventi.Length - 1] = new EventoAnimazione();
        eventiAnimazione = eventi;

#if UNITY_EDITOR
        UnityEditor.EditorUtility.SetDirty(this);
#endif
    }

    void Start()
    {
        trans = GetComponent<Transform>();

        deltaTime = Time.unscaledDeltaTime;

        if (animazioneOneShotConclusa == true)
            SetIsPlaying(false);
    }

    void Update()
    {
        //-- Ricava il delta time quando non si è in play mode
#if UNITY_EDITOR
        if (Application.isPlaying == false)
            deltaTime = Time.realtimeSinceStartup - deltaTime;
#endif

        //-- Se si è in play mode, il delta time corrisponde a quello fornito da Unity
        if (Application.isPlaying == true)
            deltaTime = Time.unscaledDeltaTime;


        Aggiorna();
    }

    private void BottonePlayOneShot()
    {
        if (Application.isPlaying == true)
            StartCoroutine(PlayOneShotCoroutine());
    }

    public void PlayOneShot()
    {
        if (Application.isPlaying == true)
            StartCoroutine(PlayOneShotCoroutine());
    }

    IEnumerator PlayOneShotCoroutine()
    {
        percentualeProgresso = 0;
        SetIsPlaying(true);
        animazioneOneShotConclusa = false;
        float progressoPrecedente = 0;
        yield return new WaitUntil(() =>
        {
            bool concluso = percentualeProgresso < progressoPrecedente;
            progressoPrecedente = percentualeProgresso;
            return concluso;
        });
        SetIsPlaying(false);
        animazioneOneShotConclusa = true;
    }

    private void SetAsseRotazione(Asse asse)
    {
        asseRotazione = asse;
    }

    public void SetIsPlaying(bool val)
    {
        isPlaying = val;
    }

    /// <summary>
    /// Turns the object by a random angle about its rotation axis, so it starts again from a new
    /// orientation.
    /// </summary>
    public void RotazioneRandom()
    {
        Vector3 asseRandom = asseRotazione == Asse.X ? Vector3.right : asseRotazione == Asse.Y ? Vector3.up : Vector3.forward;
        transform.Rotate(asseRandom, Random.Range(0f, 360f));
    }

    public void Aggiorna()
    {
        //-- Se non è in esecuzione, termina
        if (isPlaying == false)
            return;

        //-- Se l'oggetto non è attivo, termina anche l'animazione
        if (gameObject.activeInHierarchy == false)
            isPlaying = false;
        //-- Calcola il tempo trascorso
        if (timerPausaTraAnimazioni <= 0)
            switch (timeIndipendent)
            {
                case true:
                    tempo += deltaTime;
                    break;

                case false:
                    tempo += Time.deltaTime;
                    break;
            }

        //-- Imposta l'alpha di partenza della curva
        float alpha = offsetAnimazione;

        switch (tipoRotazione)
        {
            case TipoRotazione.Lineare:
                switch (asseRotazione)
                {
                    case Asse.X:
                        asse = Vector3.right;
                        break;
                    case Asse.Y:
                        asse = Vector3.up;
                        break;
                    case Asse.Z:
                        asse = Vector3.forward;
                        break;
                }


                switch (coordinateLocali)
                {
                    case Space.Self:
                        trans.Rotate(Vector3.right, tempo * velocita * rotazione.x, Space.Self);
                        trans.Rotate(Vector3.up, tempo * velocita * rotazione.y, Space.Self);
                        trans.Rotate(Vector3.forward, tempo * velocita * rotazione.z, Space.Self);
                        break;

                    case Space.World:
                        trans.Rotate(Vector3.right, tempo * velocita * rotazione.x, Space.World);
                        trans.Rotate(Vector3.up, tempo * velocita * rotazione.y, Space.World);
                        trans.Rotate(Vector3.forward, tempo * velocita * rotazione.z, Space.World);
                        break;
                }

                percentualeProgresso = (percentualeProgresso + tempo) % 1f;

                tempo = 0;
                break;

            case TipoRotazione.Curva:
                if (curva == null)
                    return;

                percentualeProgresso = (tempo + alpha) % 1f;
                alpha = percentualeProgresso;
                alpha %= 1;

                float keyframe = curva.Evaluate(alpha);

                currentKeyframe = keyframe;
                valoreParametro = currentKeyframe - oldKeyframe;

                switch (asseRotazione)
                {
                    case Asse.X:
                        asse = Vector3.right;
                        break;
                    case Asse.Y:
                        asse = Vector3.up;
                        break;
                    case Asse.Z:
                        asse = Vector3.forward;
                        break;
                }

                switch (coordinateLocali)
                {
                    case Space.Self:
                        trans.Rotate(Vector3.right, tempo * velocita * rotazione.x * valoreParametro, Space.Self);
                        trans.Rotate(Vector3.up, tempo * velocita * rotazione.y * valoreParametro, Space.Self);
                        trans.Rotate(Vector3.forward, tempo * velocita * rotazione.z * valoreParametro, Space.Self);
                        break;

                    case Space.World:
                        trans.Rotate(Vector3.right, tempo * velocita * rotazione.x * valoreParametro, Space.World);
                        trans.Rotate(Vector3.up, tempo * velocita * rotazione.y * valoreParametro, Space.World);
                        trans.Rotate(Vector3.forward, tempo * velocita * rotazione.z * valoreParametro, Space.World);
                        break;
                }

                if (oldPercentualeProgresso > percentualeProgresso)
                {
                    timerPausaTraAnimazioni = pausaTraAnimazioni;

                    if (timerPausaTraAnimazioni <= 0)
                    {
                        oldKeyframe = 0;
                        tempo = 0;
                    }
                }

                if (timerPausaTraAnimazioni <= 0)
                {
                    oldPercentualeProgresso = percentualeProgresso;
                    oldKeyframe = currentKeyframe;
                }
                else
                {
                    timerPausaTraAnimazioni -= deltaTime;
                }
                break;
        }
    }

    void Reset()
    {
    }

    void OnValidate()
    {
        if (asseRotazione == Asse.X)
        {
            rotazione = new Vector3(0, rotazione.y, rotazione.z);
        }

        if (asseRotazione == Asse.Y)
        {
            rotazione = new Vector3(rotazione.x, 0, rotazione.z);
        }

        if (asseRotazione == Asse.Z)
        {
            rotazione = new Vector3(rotazione.x, rotazione.y, 0);
        }
    }
}
