using System.Collections;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SpriteRenderer))]
public class LampeggiaSprite : MonoBehaviour
{
    [Tooltip("Per verificare se l'animazione è attiva")]
    public bool isPlaying = false;

    [Tooltip("Velocità dell'animazione")]
    [Space]
    public float velocita = 1.0f;

    [Tooltip("Colore iniziale")]
    public Color coloreIniziale = Color.white;

    [Tooltip("Colore finale")]
    public Color coloreFinale = Color.red;

    [Tooltip("Se true, l'animazione verrà eseguita anche se il gioco è in pausa")]
    public bool timeIndipendent = false;

    [Tooltip("La curva dell'animazione, serve se la vogliamo animare in modo non lineare")]
    public AnimationCurve curva = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    [Tooltip("Pausa in secondi da inserire tra un'iterazione e l'altra dell'animazione")]
    public float pausaTraAnimazioni = 0.0f;
    
    [Tooltip("Se maggiore di 0, le animazioni una dopo l'altra avvengono parzialmente in sovrapposizione, nel parametro indichiamo la percentuale di " +
	         "sovrapposizione, se 0.0f o 1.0f sono 2 percentuali ininfluenti")]
    [Range(0.0f, 1.0f)]
    public float offsetAnimazione = 0.0f;

    
    [RangeStackable(0.0f, 1.0f, "Serve solo per informare a che punto sta avvenendo il progresso dell'animazione, non va assolutamente modificato", "Cam", 1, 3)]
    [ReadOnly]
    public float percentualeProgresso = 0.0f;
    

    // HEADER INSPECTOR
    [Space]
    [Space]
    [SerializeField]
    [ButtonInspector("Fai una singola animazione, attivando PlayOneShot()", "PLAY ONE SHOT", "FFF73B")]
    [EnableInPlayMode]
    private bool inspector_bottone_PlayOneShot;

    
    

    // HEADER INSPECTOR
    [Space]
    [Space]
    [Reordable]
    [Header("EventiAnimazione: array contenente degli eventi in grado di farci scatenare eventi personalizzati in appositi fotogrammi, utile per esempio per" +
	        "developers che vogliono far interagire le animazioni di sprite con scipr eseguiti da evento ed animazioni scriptabili")]
    public EventoAnimazione[] eventiAnimazione;
    
    

    // HEADER INSPECTOR
    [SerializeField]
    [ButtonInspector("Aggiunge al vettore un eventoAnimazione per poter specificare quale evento deve essere generato in un certo intervallo di progresso (possiamo " +
	                 "aggiungere, togliere, modificare gli eventi manualmente)", "AGGIUNGI EVENTO ANIMAZIONE", "FFF73B")]
    private bool inspector_bottone_54;

     
    private SpriteRenderer spriteRenderer;

    private float tempo;
    private float valoreParametro;
    private float currentKeyframe;
    
    private float oldPercentualeProgresso; // ci serve per valutare quali eventi dare in pasto all'UnityEvent
    private float tempoNormalizzato;
    private float deltaTime;
    private float timerPausaTraAnimazioni;
    
    /// <summary>
    /// Set by Update when a non-looping pass reaches the last key, and by the coroutine's own
    /// timer; either one ends the one-shot loop.
    /// </summary>
    private bool animazioneOneShotConclusa = false; // serve per la coroutine, non vogliamo update di un sacco di frame per settare isPlaying a false, la coroutine aggiorna isPlaying a false solo quando è una certezza che l'animazione una tantum sia finita, dopo un'unico frame di update, oppure quando è conclusa l'animazione in loop, altriementi sarebbe continuato a settarlo a false uno frame si ed uno no per x frame


    
    
    //=========================================================================================================================
    // METODI
    /// <summary>
    /// Inspector button: appends an empty event to eventiAnimazione.
    /// </summary>
    private void AggiungiEvento()
    {
        EventoAnimazione[] eventi = new EventoAnimazione[eventiAnimazione.Length + 1];
        for (int i = 0; i < eventiAnimazione.Length; i++)
            eventi[i] = eventiAnimazione[i];
        eventi[eventi.Length - 1] = new EventoAnimazione();
        eventi[eventi.Length - 1].Init();
        eventiAnimazione = eventi;
    }


    private void Start()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		// inizializzo curva
		curva.preWrapMode = WrapMode.Once;
		curva.postWrapMode = WrapMode.Once;
		
		// inizializzo array eventi
		for (int x = 0; x < eventiAnimazione.Length; x++)
		{
			// Gives every event a listener container, so later invocations find no null
			// UnityEvent.
			if (eventiAnimazione[x].unityEvent == null) eventiAnimazione[x].unityEvent = new UnityEvent();
		}
	}
	
    
    private void Update()
    {
        if (isPlaying == false) return;
		
	    // Speed scales elapsed time, so velocita 2 runs a one-second curve in half a second.
	    deltaTime = Time.smoothDeltaTime * velocita;

	    // Riadatto i valori nel caso debba essere time indipendent o meno
		if (timeIndipendent == true) deltaTime = Time.unscaledDeltaTime * velocita;
      
	    
	    // While the pause timer is above zero, neither colour, progress nor events move; the timer
	    // is reloaded each time a pass ends.
	    if (pausaTraAnimazioni > 0.0f && timerPausaTraAnimazioni > 0.0f)
		{
			timerPausaTraAnimazioni -= deltaTime;
			return;
		}
		
		
		// Avanzo il tempo dell'animazione
		tempo += deltaTime;

		
		// Mi recupero la percentuale di progresso
		percentualeProgresso = tempo / curva.keys[curva.length - 1].time;
		


		// Mi recupero il valore del parametro nell'istante specifico, il parametro 'valore' non l'ho dichiarato come alpha perchè così posso modificare il tutto a mio piacimento tramite l'inspector
		valoreParametro = curva.Evaluate(tempo);


		//  Metto il valore nel range 0.0f - 1.0f per poter applicare il lerp, così da non avere errori su range, ho notato che quando il tempo arriva al massimo, valoreParametro è maggiore di 1
		valoreParametro = Mathf.Lerp(0.0f, 1.0f, valoreParametro);

		
		// Modifico la variabile nello specifico come vogliamo noi, danno una valore tra i 2 valori gli forniamo in pasto
		spriteRenderer.color = Color.Lerp(coloreIniziale, coloreFinale, valoreParametro);

		
		
		// ANIMAZIONE FINITA
		// Se tempo è maggiore di x, vuol dire che l'animazione è finita, sia essa loop o una sola volta
		if (tempo >= curva.keys[curva.length - 1].time)
		{
			// Mi recupero eventuale timer
			timerPausaTraAnimazioni = pausaTraAnimazioni;

			// ANIMAZIONE FINITA
			// Quando animazione è finita faccio queste operazioni
			if (tempo >= curva.keys[curva.length - 1].time)
			{
				// Reset tempo
				tempo = 0.0f;

			    // Reset
			    currentKeyframe = 0.0f;
		
		    	// After the reset, progress is 0 for this frame, so the event loop below sees the
		    	// start of the next pass, not the end.
		    	percentualeProgresso = 0.0f;
			}

		    
			// IN CASO DI LOOP, PER QUESTO TIPO DI ANIMAZIONI NON CI SONO VARIABILI DI TIPO ONCE E LOOP
			if (curva.preWrapMode == WrapMode.Loop || curva.postWrapMode == WrapMode.Loop)
			{
				// Mi devo recuperare il resto così da poter riposizionare il tempo al posto opportuno, siccome abbiamo sempre i valori a cavallo tra tempo - valoreMinimo e tempo + valoreMassimo
				float restoTemp = tempo % curva.keys[curva.length - 1].time;
				
				// Lo carico sulla variabile tempo così da non staccarmi dai limiti dell'animazione
				tempo = restoTemp;
				
				// Da considerare che a questo punto, se il tempo di attesa è elevato, cioè maggiore di 0.0f, dovremo iniziare subito da md perchè in realtà il tempo è già andato avanti durante la pausa
				tempo = Mathf.Max(Mathf.Repeat(tempo, curva.keys[curva.length - 1].time), 0.0001f);
			}
			// IN CASO INVECE SIA UNA ANIMAZIONE A RIPETIZIONE DISABILITO isPlaying, QUESTO SIGNIFICA QUINDI CHE l'animazione non è un loop!
			else // se non è loop l'animazione deve finire
			{
				animazioneOneShotConclusa = true; // rendiamo true questo bool così da poter gestire diversamente l'animazione in coroutine con loop o meno
			}
		}



		// EVENTI ANIMAZIONI
		for (int x = 0; x < eventiAnimazione.Length; x++)
		{
			// Se incontro un 2.4f, per esempio, valuto tutte le chiavi da 2.0f a 2.4f, altrimenti non eseguo gli eventi con tempoMassimo maggiore di 1.0f o minore di 0.0f
			if (percentualeProgresso < eventiAnimazione[x].percSuggestedEnd)
			{
				// Se start è incluso e il nostro oldpercentualeprogresso è maggiore di start, vuol dire che siamo in quella determinata percorrenza
				if (eventiAnimazione[x].includeStart && oldPercentualeProgresso < eventiAnimazione[x].percSuggestedStart && percentualeProgresso >= eventiAnimazione[x].percSuggestedStart)
				{
					eventiAnimazione[x].FireOnce();
				}
				// With includeEnd, this fires every frame from the start until the end is passed, not only once,
				// unless FireOnce limits it.
				if (eventiAnimazione[x].includeEnd && percentualeProgresso >= eventiAnimazione[x].percSuggestedStart && percentualeProgresso <= eventiAnimazione[x].percSuggestedEnd)
				{
					eventiAnimazione[x].FireOnce();
				}

				// Per essere sicuro che questa condizione venga letta dopo il valore di ogni chiave, da considerare quando abbiamo 2 keyframe con valori ravvicinati
				if (eventiAnimazione[x].includeValue == true)
				{
					double value = System.Math.Round(eventiAnimazione[x].value, eventiAnimazione[x].includeDecimals);

					// Metto 2 controlli, il secondo se maggiore di a non è settato correttamente dovrà avere comunque un rapporto di tempistiche con quello precedente, siccome non sempre faccio passo a punto a mezzo punto o a tre quarti
					{
						// IMPORTANTISSINO: NON DEVO USARE CURRENT FRAME MA QUELLO DI value!
						if (eventiAnimazione[x].uguale && value == System.Math.Round(currentKeyframe, eventiAnimazione[x].includeDecimals)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].diverso && value != System.Math.Round(currentKeyframe, eventiAnimazione[x].includeDecimals)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minore && value < System.Math.Round(currentKeyframe, eventiAnimazione[x].includeDecimals)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggiore && value > System.Math.Round(currentKeyframe, eventiAnimazione[x].includeDecimals)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minoreUguale && value <= System.Math.Round(currentKeyframe, eventiAnimazione[x].includeDecimals)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggioreUguale && value >= System.Math.Round(currentKeyframe, eventiAnimazione[x].includeDecimals)) eventiAnimazione[x].FireOnce();
					}
				}
				// Caso in cui value non è incluso
				else if (eventiAnimazione[x].includeValue == false)
				{
					// Se includeDecimals == 0 sono dei booleani, metto 1.0f e non 0.0f perchè se includo solo gli interi non ha senso che valuti la decimale 0.4f
					// == revisionato quando mi sono reso conto che anche soltanto gli interi sarebbero state considerate ogni round di tempo, dovevo decidere quale era l'esatto frame temporale, cioè 1.0f, 2.0f e non 1.02f
					if (eventiAnimazione[x].includeDecimals == 0.0f && currentKeyframe % 1.0f == 0)
					{
						if (eventiAnimazione[x].uguale && (int)eventiAnimazione[x].valoreInt == (int)currentKeyframe) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].diverso && eventiAnimazione[x].valoreInt != (int)currentKeyframe) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minore && eventiAnimazione[x].valoreInt < (int)currentKeyframe) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggiore && eventiAnimazione[x].valoreInt > (int)currentKeyframe) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minoreUguale && eventiAnimazione[x].valoreInt <= (int)currentKeyframe) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggioreUguale && eventiAnimazione[x].valoreInt >= (int)currentKeyframe) eventiAnimazione[x].FireOnce();
					}
					else if (eventiAnimazione[x].includeDecimals == 1.0f)  // caso da 0.1f a 1.0f
					{
						if (eventiAnimazione[x].uguale && System.Math.Round(eventiAnimazione[x].valoreFloat, 1) == System.Math.Round(currentKeyframe, 1)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].diverso && System.Math.Round(eventiAnimazione[x].valoreFloat, 1) != System.Math.Round(currentKeyframe, 1)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minore && System.Math.Round(eventiAnimazione[x].valoreFloat, 1) < System.Math.Round(currentKeyframe, 1)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggiore && System.Math.Round(eventiAnimazione[x].valoreFloat, 1) > System.Math.Round(currentKeyframe, 1)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minoreUguale && System.Math.Round(eventiAnimazione[x].valoreFloat, 1) <= System.Math.Round(currentKeyframe, 1)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggioreUguale && System.Math.Round(eventiAnimazione[x].valoreFloat, 1) >= System.Math.Round(currentKeyframe, 1)) eventiAnimazione[x].FireOnce();
					}
					else if (eventiAnimazione[x].includeDecimals == 2.0f)
					{
						if (eventiAnimazione[x].uguale && System.Math.Round(eventiAnimazione[x].valoreFloat, 2) == System.Math.Round(currentKeyframe, 2)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].diverso && System.Math.Round(eventiAnimazione[x].valoreFloat, 2) != System.Math.Round(currentKeyframe, 2)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minore && System.Math.Round(eventiAnimazione[x].valoreFloat, 2) < System.Math.Round(currentKeyframe, 2)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggiore && System.Math.Round(eventiAnimazione[x].valoreFloat, 2) > System.Math.Round(currentKeyframe, 2)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].minoreUguale && System.Math.Round(eventiAnimazione[x].valoreFloat, 2) <= System.Math.Round(currentKeyframe, 2)) eventiAnimazione[x].FireOnce();
						else if (eventiAnimazione[x].maggioreUguale && System.Math.Round(eventiAnimazione[x].valoreFloat, 2) >= System.Math.Round(currentKeyframe, 2)) eventiAnimazione[x].FireOnce();
					}
				}
			}
		}


		// Salvo la percorrenza attuale in maniera tale che al frame seguente io la possa confrontare
		oldPercentualeProgresso = percentualeProgresso;


		// Gestione della percentuale della curva dell'animazione
		// Leggo se siamo arrivati in una determinata percentuale della curva, valuto tutti gli eventi scriptabili nel quale includeValue è attivo e tutti i keyframe della curva, il valore currentKeyframe viene chiamato ogni volta che percorriamo una chiave
		tempoNormalizzato = tempo;
		// Divides only when the curve lasts at least 1 s; shorter curves leave the raw time in
		// seconds as currentKeyframe.
		if (curva.keys[curva.length - 1].time >= 1.0f) tempoNormalizzato = tempoNormalizzato / curva.keys[curva.length - 1].time;
	
		// Written after the events run, so events see the previous frame's keyframe value.
		currentKeyframe = tempoNormalizzato;
	}
    
    
    // Alcuni metodi da poter assegnare nel Inspector Unity Editor
    public void SetIsPlaying(bool val)
    {
        isPlaying = val;
    }

    
    // Riproduce una volta sola l'animazione
    private void BottonePlayOneShot()
	{
		// Outside play mode the flag is left as it is; PlayOneShot still tries to start the
		// coroutine.
		if (Application.isPlaying) animazioneOneShotConclusa = false;  // così posso settare correttamente l'animazione in modo One Shot

		// L'animazione è stata rippdotta, come se l'utente premesse il tasto PlayOneShot che attiva isPlaying
		PlayOneShot();
	}
	// Riproduce una volta sola l'animazione
    public void PlayOneShot()
    {
    	// Stops Update first so the old pass does not run while the coroutine waits a frame before
    	// restarting.
    	SetIsPlaying(false);
    	// Started by name, so renaming the coroutine breaks this call without a compile error.
    	StopCoroutine("PlayOneShotCoroutine");
    	StartCoroutine("PlayOneShotCoroutine");
    }
    IEnumerator PlayOneShotCoroutine()
    {
        // Yielding 0 waits one frame, like null.
        yield return (0);
        SetIsPlaying(true);
        
        // Siccome potrei rinteratre l'animazione one shot durante una animazione già in corso, vorrei " rinterpretare la curva con alcune variabili per non fare danni, per capire meglio vedere i campi Reset"
        Reset();
        animazioneOneShotConclusa = false;

        // Serve per non far chiamare la coruntine in loop per tutta la durata dell'animazione, se non fosse onesthot, è una situazione da gestire a parte
        float timer = 0.0f;
        while (!animazioneOneShotConclusa) // controllo se è vero, cioè se mi è tornato true, quando l'animazione è finita
        {
	        // Counts the deltaTime that Update last stored, which is already scaled by velocita;
	        // if Update skips a frame, the same value is counted again.
	        timer += deltaTime;
	        // Ends at the curve's length in scaled time even if a pause is set, so the pause is
	        // never seen in one-shot mode.
	        if (timer >= curva.keys[curva.length - 1].time)
	        {
		        animazioneOneShotConclusa = true;
		        // Forces both wrap modes back to Once so a runtime loop setting does not survive a
		        // one-shot.
		        curva.preWrapMode = WrapMode.Once;
				curva.postWrapMode = WrapMode.Once;

		        SetIsPlaying(false);
	        }

	        yield return (null);
        }

        SetIsPlaying(false);
    }
    /// <summary>
    /// Unity also calls Reset in the editor when the component is added or reset; here it only
    /// clears fields.
    /// </summary>
    private void Reset() // Essendo One Shot chiudiamo l'animazione dopo il primo ciclo, resetto tutte le vaiabili ai valori di default di quando entra in play mode
    {
		tempo = 0.0f;
		
		// Forse non è necessario
		percentualeProgresso = 0.0f;
		oldPercentualeProgresso = 0.0f;
		

	    // Reset
	    currentKeyframe = 0.0f;
	}


	void OnValidate()
	{
		// inizializzo curva
		curva.preWrapMode = WrapMode.Once;
		curva.postWrapMode = WrapMode.Once;
		
		// inizializzo array eventi
		for (int x = 0; x < eventiAnimazione.Length; x++)
		{
			// Runs in the editor whenever a value changes, so new array entries get their event
			// before play.
			if (eventiAnimazione[x].unityEvent == null) eventiAnimazione[x].Init();
		}
	}

	/// <summary>
	/// LampeggiaSprite's own animation event, not the shared EventoAnimazione: unityEvent fires when
	/// the progress enters (includeStart) or is within (includeEnd) the span percSuggestedStart to
	/// percSuggestedEnd, or when the curve's keyframe compares with value, valoreInt or valoreFloat
	/// as the comparison flags say, rounded to includeDecimals digits.
	/// </summary>
	[System.Serializable]
	public class EventoAnimazione
	{
		public UnityEvent unityEvent;
		[Range(0f, 1f)] public float percSuggestedStart;
		[Range(0f, 1f)] public float percSuggestedEnd;
		public bool includeStart;
		public bool includeEnd;
		public bool includeValue;
		public float value;
		public int includeDecimals;
		public int valoreInt;
		public float valoreFloat;
		public bool uguale, diverso, minore, maggiore, minoreUguale, maggioreUguale;

		public void Init()
		{
			unityEvent = new UnityEvent();
		}

		/// <summary>
		/// Invokes the event one time.
		/// </summary>
		public void FireOnce()
		{
			unityEvent.Invoke();
		}
	}
}
