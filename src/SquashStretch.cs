/*
 * Deforms the object's local scale every frame in one of two modes. With isVelocityBased on, it
 * measures how the world position changes between frames, turns the change in speed into a stretch
 * amount and eases the scale toward a squash or stretch shape. Otherwise, while isPlaying is set
 * and any pause between loops has run out, Aggiorna advances a looping progress value, samples
 * curva for the two scale factors and writes the scale; the animation events then receive the new
 * progress. PlayOneShot and its coroutine reset progress and timers, play one cycle and clear
 * isPlaying once progress wraps. Both modes can shift the local position so the base stays put as
 * the height changes.
 */
using System.Collections;
using UnityEngine;

public class SquashStretch : MonoBehaviour
{
    [Range(0f, 1.5f)]
    [Tooltip("Di quanto vi è lo squash e stretch")]
    [Header("Generale")]
    [SerializeField] public float stretch;
    [Range(0f, 5)]
    [Tooltip("Velocità dello squash e stretch")]
    [SerializeField] public float modificatore;
    [Tooltip("Asse che verrà squashato e stretchato")]
    public Asse asse;
    public bool mantieniPivotAllaBase;
    [Header("Velocity Based")]
    [Tooltip("Se abilitato la trasform si squasha e stretcha in base alla velocità")]
    public bool isVelocityBased;
    [Tooltip("Di quanto vi è il lerp fra le varie velocità, più la velocità assume un valore grande più diventa fluida la transizione fra squash e stretch")]
    public float velocitaLerpVelocityBased;
    [Tooltip("Direzione dello squash and stretch: 1 direzione del movimento, 2 opposta al movimento")]
    public float direzioneAsse;
    [Space, Header("Animazione")]
    [Tooltip("Se la squash and stretch loopa oppure deve fare una animazione one shoot")]
    public bool isPlaying;
    [Tooltip("Velocità di esecuzione dell' animazione")]
    public float velocita;
    [Tooltip("Lo squash and stretch non si basa più sul tempo, dunque se usando 2 diverse velocità avranno la stessa velocità")]
    public bool timeIndipendent;
    [Tooltip("Curva dello squash e stretch")]
    public AnimationCurve curva;
    [Tooltip("Di quanto tempo aspettare fra un loop e l'altro")]
    public float pausaTraAnimazioni;
    [Tooltip("Di quanto offsettare la curva della animazione")]
    [Range(0, 1)]
    public float offsetAnimazione;
    /// <summary>
    /// Position in the current loop, kept in [0,1) by Aggiorna. When it drops below
    /// oldPercentualeProgresso, a cycle has ended.
    /// </summary>
    [ReadOnly, RangeStackable(0, 1)] public float percentualeProgresso;
    [Space, ButtonInspector]
    [SerializeField] bool inspector_bottone_PlayOneShot;
    [Header("Eventi"), Space, Reordable]
    public EventoAnimazione[] eventiAnimazione;
    [ButtonInspector]
    [SerializeField] bool inspector_bottone_54;

    private Transform trans;
    /// <summary>
    /// Captured in Start. Only its y is read, for the base-keeping offset.
    /// </summary>
    private Vector3 scalaIniziale;
    private Vector3 posizioneLocaleIniziale;
    /// <summary>
    /// In squash, scalaMassima goes on the chosen axis and scalaMinima on the other two; stretch
    /// swaps them.
    /// </summary>
    private float scalaMassima;
    private float scalaMinima;
    private float volume;
    private Vector3 scalaSquash;
    private Vector3 scalaStretch;

    /// <summary>
    /// Not the frame time: this is a random whole number from 0 to 999, set in Start and added to
    /// the level time in Aggiorna.
    /// </summary>
    private float deltaTime;
    /// <summary>
    /// Time accumulated since the last cycle ended. It is reset when progress wraps, so the pause
    /// runs again before each loop.
    /// </summary>
    private float timerPausaTraAnimazioni;
    private float oldPercentualeProgresso;
    private bool animazioneOneShotConclusa;

    private float valoreParametro;
    private Vector3 velocitaFrameAttuale;
    private Vector3 velocitaFramePrecedente;
    /// <summary>
    /// World position from the previous Update, used for the velocity estimate. It starts at zero,
    /// so the first frame measures from the origin.
    /// </summary>
    private Vector3 posizioneOldFrame;
    private float deltaSpeed;
    private float wantedStretch;


    void Start()
    {
        deltaTime = Random.Range(0, 1000);
        scalaIniziale = transform.localScale;
        posizioneLocaleIniziale = transform.localPosition;
        trans = transform;
    }

    /// <summary>
    /// Grows the event array by one slot and fills that slot with a fresh event.
    /// System.Array.Resize copies the existing entries into a new array.
    /// </summary>
    void AggiungiEvento()
    {
        System.Array.Resize(ref eventiAnimazione, eventiAnimazione.Length + 1);
        eventiAnimazione[eventiAnimazione.Length - 1] = new EventoAnimazione();
    }

    void Update()
    {
        // With a zero frame time, the velocity estimate would divide by zero, so nothing runs.
        if (Time.deltaTime <= 0)
            return;

        if (isVelocityBased)
        {
            // Velocity is the position change over the frame, and deltaSpeed is the change in
            // speed per second. For example, moving 0.1 units in a 0.02 s frame gives speed 5; if
            // the last speed was 4, the raw change is (5 - 4) / 0.02 = 50 before clamping.
            velocitaFrameAttuale = (transform.position - posizioneOldFrame) / Time.deltaTime;
            deltaSpeed = VariabiliAmbiente.ClampMin((velocitaFrameAttuale.magnitude - velocitaFramePrecedente.magnitude) / Time.deltaTime);
            wantedStretch = VariabiliAmbiente.ClampMax(deltaSpeed);

            direzioneAsse = VariabiliAmbiente.ClampSegno(direzioneAsse);

            // For a negative direction, scalaMassima is 1 + wantedStretch; otherwise the two
            // factors swap. For example, wantedStretch 0.3 gives 0.7 and 1.3.
            scalaMassima = direzioneAsse < 0 ? 1 + wantedStretch : 1 - wantedStretch;
            scalaMinima = direzioneAsse < 0 ? 1 - wantedStretch : 1 + wantedStretch;

            switch (asse)
            {
                case Asse.X: scalaSquash = new Vector3(scalaMassima, scalaMinima, scalaMinima); break;
                case Asse.Y: scalaSquash = new Vector3(scalaMinima, scalaMassima, scalaMinima); break;
                case Asse.Z: scalaSquash = new Vector3(scalaMinima, scalaMinima, scalaMassima); break;
            }
            switch (asse)
            {
                case Asse.X: scalaStretch = new Vector3(scalaMinima, scalaMassima, scalaMassima); break;
                case Asse.Y: scalaStretch = new Vector3(scalaMassima, scalaMinima, scalaMassima); break;
                case Asse.Z: scalaStretch = new Vector3(scalaMassima, scalaMassima, scalaMinima); break;
            }

            // The scale eases toward the target at a rate of deltaTime times
            // velocitaLerpVelocityBased, so larger values reach it sooner. A negative direction
            // targets the stretch shape; any other value targets the squash shape.
            transform.localScale = Vector3.Lerp(transform.localScale,
            direzioneAsse < 0 ? scalaStretch : scalaSquash, Time.deltaTime * velocitaLerpVelocityBased);

            // These are stored only after the scale is set, so the next frame compares against
            // this frame's speed and position.
            velocitaFramePrecedente = velocitaFrameAttuale;
            posizioneOldFrame = transform.position;

            // The local y moves down by as much as the height grew from its start. For example, a
            // start scale y of 1 and a current y of 1.2 shift it down by 0.2.
            if (mantieniPivotAllaBase)
                transform.localPosition = new Vector3(posizioneLocaleIniziale.x,
                scalaIniziale.y - transform.localScale.y + posizioneLocaleIniziale.y, posizioneLocaleIniziale.z);
            else
                transform.localPosition = posizioneLocaleIniziale;

            // Velocity mode ends the frame here, so the curve animation and events never run while
            // it is on.
            return;
        }


        if (!isPlaying)
            return;
        // With a pause set, each cycle waits until the timer exceeds pausaTraAnimazioni.
        if (pausaTraAnimazioni > 0)
        {
            timerPausaTraAnimazioni += Time.deltaTime;
            if (timerPausaTraAnimazioni <= pausaTraAnimazioni)
                return;
        }

        Aggiorna();
        // Events see the new progress. oldPercentualeProgresso is updated only after Aggiorna,
        // because Aggiorna compares against it to detect a wrap.
        foreach (EventoAnimazione evento in eventiAnimazione)
            evento.InvocaEvento(percentualeProgresso);
        oldPercentualeProgresso = percentualeProgresso;
    }

    void Aggiorna()
    {
        // The denominator is one minus the fractional part of the level time, so it lies in (0,1].
        // The multiplier therefore climbs from modificatore within each second: 1.5 gives 1.5 at
        // fraction 0 and 15 at fraction 0.9. The next statement scales the frame step by it, by
        // velocita and, with timeIndipendent, by 60.
        valoreParametro = modificatore / (1 - (Time.timeSinceLevelLoad + deltaTime) % 1);
        // Progress always wraps into [0,1). offsetAnimazione only shifts where the curve is
        // sampled.
        percentualeProgresso = ((Time.deltaTime * velocita * (timeIndipendent ? 60 : 1) * valoreParametro) % 1 + percentualeProgresso) % 1;

        if (pausaTraAnimazioni == 0 && !isPlaying && animazioneOneShotConclusa)
            percentualeProgresso = 0;

        // The curve is sampled at the progress and half a cycle later. With stretch 0.2 and the
        // default curve at progress 0.25, both samples are 1, giving scalaMassima 1.2 and
        // scalaMinima 0.8.
        scalaMassima = curva.Evaluate((percentualeProgresso + offsetAnimazione) % 1) * stretch + 1;
        scalaMinima = curva.Evaluate((percentualeProgresso + offsetAnimazione + .50f) % 1) * -stretch + 1;

        // Both factors are divided by their mean so they average 1. For example, 1.3 and 0.9 (mean
        // 1.1) become about 1.18 and 0.82.
        volume = 1 / ((scalaMassima + scalaMinima) / 2);
        scalaMassima *= volume;
        scalaMinima *= volume;

        switch (asse)
        {
            case Asse.X: scalaSquash = new Vector3(scalaMassima, scalaMinima, scalaMinima); break;
            case Asse.Y: scalaSquash = new Vector3(scalaMinima, scalaMassima, scalaMinima); break;
            case Asse.Z: scalaSquash = new Vector3(scalaMinima, scalaMinima, scalaMassima); break;
        }
        switch (asse)
        {
            case Asse.X: scalaStretch = new Vector3(scalaMinima, scalaMassima, scalaMassima); break;
            case Asse.Y: scalaStretch = new Vector3(scalaMassima, scalaMinima, scalaMassima); break;
            case Asse.Z: scalaStretch = new Vector3(scalaMassima, scalaMassima, scalaMinima); break;
        }

        // Each branch writes the squash vector as the new local scale.
        switch (asse)
        {
            case Asse.X: transform.localScale = new Vector3(scalaSquash.x, scalaSquash.y, scalaSquash.z); break;
            case Asse.Y: transform.localScale = new Vector3(scalaSquash.x, scalaSquash.y, scalaSquash.z); break;
            case Asse.Z: transform.localScale = new Vector3(scalaSquash.x, scalaSquash.y, scalaSquash.z); break;
        }

        // A progress value below last frame's means the loop wrapped: the pause timer restarts and
        // the one-shot is marked finished. Progress of exactly 0 also marks it finished.
        if (percentualeProgresso < oldPercentualeProgresso)
            timerPausaTraAnimazioni = 0;
        animazioneOneShotConclusa = percentualeProgresso < oldPercentualeProgresso || percentualeProgresso == 0;

        // Same base-keeping offset as in velocity mode. trans is cached in Start, so this needs
        // Start to have run.
        if (mantieniPivotAllaBase)
            trans.localPosition = new Vector3(posizioneLocaleIniziale.x,
            scalaIniziale.y - trans.localScale.y + posizioneLocaleIniziale.y, posizioneLocaleIniziale.z);
        else
            transform.localPosition = posizioneLocaleIniziale;
    }

    /// <summary>
    /// Starts the one-shot without resetting first; the coroutine does the reset a frame later.
    /// </summary>
    void BottonePlayOneShot()
    {
        StartCoroutine(PlayOneShotCoroutine());
    }

    /// <summary>
    /// Resets the state at once so this frame's Update starts from zero. The coroutine then resets
    /// again after one frame and waits for the wrap.
    /// </summary>
    public void PlayOneShot()
    {
        timerPausaTraAnimazioni = 0;
        percentualeProgresso = 0;
        oldPercentualeProgresso = 0;
        animazioneOneShotConclusa = false;
        isPlaying = true;
        StartCoroutine(PlayOneShotCoroutine());
    }

    IEnumerator PlayOneShotCoroutine()
    {
        // Waiting one frame lets the reset land after any Update already run this frame.
        yield return null;
        timerPausaTraAnimazioni = 0;
        percentualeProgresso = 0;
        oldPercentualeProgresso = 0;
        animazioneOneShotConclusa = false;

        isPlaying = true;
        // Playback continues while progress rises and stays above zero. A wrap, where the new
        // progress is below the old, ends the wait and stops playback.
        yield return new WaitWhile(() => percentualeProgresso >= oldPercentualeProgresso && percentualeProgresso > 0);
        isPlaying = false;
    }

    public void SetIsPlaying(bool val)
    {
        isPlaying = val;
    }

    /// <summary>
    /// Editor defaults. The curve rises to 1 at a quarter and at three quarters and sits at 0 at 0,
    /// half and 1, so one progress cycle holds two pulses.
    /// </summary>
    void Reset()
    {
        stretch = .2f;
        modificatore = 1.5f;
        asse = Asse.Y;
        mantieniPivotAllaBase = false;
        velocita = 1f;
        curva = new AnimationCurve(new Keyframe(0, 0), new Keyframe(.25f, 1), new Keyframe(.5f, 0), new Keyframe(.75f, 1), new Keyframe(1, 0));
        eventiAnimazione = new EventoAnimazione[0];

        isVelocityBased = false;
        velocitaLerpVelocityBased = 5;
        direzioneAsse = 1;
    }

    void OnValidate()
    {
        stretch = VariabiliAmbiente.Clamp01(stretch);
        modificatore = VariabiliAmbiente.ClampMin(modificatore);
        velocita = VariabiliAmbiente.ClampMin(velocita);

        if (velocitaLerpVelocityBased <= 1)
            velocitaLerpVelocityBased = 1.0000000000000000000000000000000000000000000000000000000001f;

        // Keeps direzioneAsse between 1 and 2 after inspector edits; zero or negative values
        // become 1.
        if (direzioneAsse <= 0)
            direzioneAsse = 1;
        if (direzioneAsse >= 2)
            direzioneAsse = 2;
    }
}
