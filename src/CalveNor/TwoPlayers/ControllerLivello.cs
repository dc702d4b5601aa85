/*
 * Keeps per-player scores for a minigame level, decides wins by score lead, and turns the chosen
 * difficulty into a number and its complement. Start makes sure a Controller singleton exists,
 * stores it, then has it run AttivaCoolDown, which invokes Inizializza. Every score change goes
 * through CambiaPunteggio, which updates the score text, recalculates difficulty and checks the
 * lead. The Controller reads CPU and impostazioneDifficolta back from the ControllerLivello it
 * finds in the scene.
 */
#define UNITY_ANALYTICS

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CalveNor.TwoPlayers.Models;

namespace CalveNor.TwoPlayers
{
    /// <summary>
    /// Base class for game logic at toy level
    /// </summary>
    public class ControllerLivello : MonoBehaviour
    {
        #region singlePlayer
        
        [HeaderStackable("Single player")]
        [SerializeField] private bool inspector_header_8;
        
        [ReadOnly]
        public bool CPU;

        [ReadOnly]
        public Difficolta impostazioneDifficolta;
        [Header("Single player direction")]
        public float gameRotationSinglePlayer = 90f;
        public float gameRotationMultiplayerPlayer = 90f;
        [ReadOnly] public float gameRotation;
        public GameObject controlliGiocatoreCPU;
        [Header("Soundboard")]
        [ReadOnly] public bool canTap = true;
        
        [ReadOnly]
        public Controller controller;
        
        [ReadOnly]
        public bool inizializzato;
        
        [ReadOnly]
        public bool vinto;
        
        /// <summary>
        /// The field below is the lead CambiaPunteggio requires for a win, or with the inverted
        /// condition the deficit; with 4, a player at 6 beats one at 2.
        /// </summary>
        [Header("Ultimi parametri")]
        [Tooltip("Indica il valore minimo e massimo che può avere il punteggio di vantaggio di un giocatore sull'atro calcolato" +
                 " considerando i due estremi della difficoltà. Nel caso in cui sia presente il CPU come avversare " +
                 "è necessario che il valore sia pari al numero di punti per cui vuoi far vincere il giocatore reale.")]
        public int differenzaDiPunteggioPerEstremiDifficolta = 4;

        public Vector2 intervalloDifficoltaEasy;
        public Vector2 intervalloDifficoltaMedium;
        public Vector2 intervalloDifficoltaHard;

        [SerializeField] [ReadOnly] public float difficoltaCalcolata = 0;
        [SerializeField] [ReadOnly] public float difficoltaCalcolataInversa = 0;
        [LineHorizontalStackable]
        [SerializeField] private bool inspector_lineaOrizzontale_24;
        #endregion
        
        /// <summary>
        /// Any value other than Easy, Medium or Hard logs an error and throws, so a new difficulty
        /// needs its own case here.
        /// </summary>
        public Vector2 PrendiIntervalloDifficolta()
        {
            switch (impostazioneDifficolta)
            {
                case Difficolta.Easy:     
                    return intervalloDifficoltaEasy;
                case Difficolta.Medium:    
                    return intervalloDifficoltaMedium;
                case Difficolta.Hard: 
                    return intervalloDifficoltaHard;
                default:
                    Debug.LogError("Solo difficoltà: facile, media e difficile implementate in metodo PrendiIntervalloDifficolta");
                    throw new Exception("Solo difficoltà: facile, media e difficile implementate in metodo PrendiIntervalloDifficolta");
            }
        }
        
        public void CalcolaDifficolta(TipoCalcoloDifficolta tipoCalcoloDifficolta = TipoCalcoloDifficolta.Elastico)
        {
            // Uses controller without a null check, so this needs Start to have run; the
            // difficulty setting comes from the ControllerLivello the Controller finds.
            difficoltaCalcolata = controller.impostazioneDifficolta.PrendiValoreInROM(PrendiIntervalloDifficolta());
            ImpostaDifficolta(difficoltaCalcolata);
        }
        
        /// <summary>
        /// Keeps the two values summing to 1, so 0.3 gives an inverse of 0.7; nothing clamps the
        /// input.
        /// </summary>
        public void ImpostaDifficolta(float valore)
        {
            this.difficoltaCalcolata       = valore;
            difficoltaCalcolataInversa = (1 - this.difficoltaCalcolata);
        }

        public virtual void Start()
        {
            Application.targetFrameRate = 60;
            
            // With no Controller yet, one is created whose Awake makes it the persistent
            // singleton; InitilizeGame then tags it "cube" and calls Inizializza on the
            // ControllerLivello found in the scene.
            if (Controller.Instance == null)
            {
                controller = new GameObject().AddComponent<Controller>();
                controller.gameObject.name = "Controller";
                controller.InitilizeGame("cube", gameObject);
            }
            controller = Controller.Instance;
            
            // AttivaCoolDown invokes Inizializza, so when the Controller was created just above,
            // Inizializza runs twice and overrides must tolerate that.
            Controller.Instance.AttivaCoolDown(gameRotation, Inizializza);
            // Controller.CPU reads CPU back from the scene's ControllerLivello, so this fires only
            // when CPU was already true; controlliGiocatoreCPU must be assigned.
            if (Controller.Instance.CPU) SetControlliCPU();
        }
        
        public virtual void Inizializza()
        {
            inizializzato = true;
        }
        
        public void SetControlliCPU()
        {
            SetControlliCPU(true);
        }
        
        public void SetControlliCPU(bool valore)
        {
            CPU = valore;
            controlliGiocatoreCPU.SetActive(valore);
        }
        
        #region UTILS
        /// <summary>
        /// Aggiunge punti al punteggio del giocatore indicato, se viene raggiunto il punteggio max chiama Vittoria.
        /// </summary>
        /// <param name="giocatore"> Il giocatore a cui added punti. (In modalità single player, sarà sempre il giocatore 1.)</param>
        /// <param name="puntiDaAggiungere">Se non indicato viene addedto 1.</param>
        /// <param name="chiamaCallbackVittoriaAutomatica">Se non indicato / true, quando viene raggiunto il punteggio massimo verrà chiamata la callbackVittoria /
        /// False la callbackVittoria bisogna chiamarla manualmente quando serve.</param>
        /// <param name="callbackVittoria">La funzione da chiamare quando viene raggiunto il punteggio massimo se chiamaCallbackVittoriaAutomatica = true</param>
        /// <param name="tempoAttesaVittoria">Il valore in secondi che attenderà prima di chiamare la callbackVittoria</param>
        /// <param name="tipoCalcoloDifficolta"> i tipi di incremento per il punteggio di difficolt</param>
        /// <returns> Ritorna true se ha vinto </returns> 
        public bool AumentaPunteggioGiocatore(Giocatore giocatore, int puntiDaAggiungere = 1, bool chiamaCallbackVittoriaAutomatica = true,
            Action<Giocatore> callbackVittoria = null, float tempoAttesaVittoria = 0f, TipoCalcoloDifficolta tipoCalcoloDifficolta = TipoCalcoloDifficolta.Elastico)
        {
            return CambiaPunteggio(giocatore, puntiDaAggiungere, chiamaCallbackVittoriaAutomatica, callbackVittoria, tempoAttesaVittoria, tipoCalcoloDifficolta, false);
        }
        
        /// <summary>
        /// Unlike AumentaPunteggioGiocatore, the automatic win callback is off by default, and
        /// invertiCondizioneVittoria makes falling behind by the margin the win.
        /// </summary>
        public bool DiminuisciPunteggioGiocatore(Giocatore giocatore, int puntiDaTogliere = 1, bool chiamaCallbackVittoriaAutomatica = false, Action<Giocatore> callbackVittoria = null,
            float tempoAttesaVittoria = 0f, TipoCalcoloDifficolta tipoCalcoloDifficolta = TipoCalcoloDifficolta.Elastico, bool invertiCondizioneVittoria = false)
        {
            return CambiaPunteggio(giocatore, -puntiDaTogliere, chiamaCallbackVittoriaAutomatica, callbackVittoria, tempoAttesaVittoria, tipoCalcoloDifficolta, invertiCondizioneVittoria);
        }

        /// <summary>
        /// A player has no entry until its first change; lookups treat a missing entry as 0.
        /// </summary>
        private readonly Dictionary<Giocatore, int> punteggi = new Dictionary<Giocatore, int>();

        /// <summary>
        /// Cambia il punteggio, lo comunica al Controller e ricalcola la difficoltà. Vince chi raggiunge
        /// differenzaDiPunteggioPerEstremiDifficolta punti di vantaggio (invertita: chi ci scende sotto).
        /// </summary>
        private bool CambiaPunteggio(Giocatore giocatore, int punti, bool chiamaCallbackVittoriaAutomatica, Action<Giocatore> callbackVittoria,
            float tempoAttesaVittoria, TipoCalcoloDifficolta tipoCalcoloDifficolta, bool invertiCondizioneVittoria)
        {
            punteggi[giocatore] = GetPunteggioGiocatore(giocatore) + punti;
            if (controller) controller.Punto(giocatore, punteggi[giocatore]);
            if (tipoCalcoloDifficolta != TipoCalcoloDifficolta.Nessuno) CalcolaDifficolta(tipoCalcoloDifficolta);

            // Lead over the best other player, with an absent rival counting as 0: ROSSO at 5
            // against 1 has a lead of 4.
            int vantaggio = GetPunteggioGiocatore(giocatore) - punteggi.Where(p => p.Key != giocatore).Select(p => p.Value).DefaultIfEmpty(0).Max();
            // With a margin of 4, that lead wins; inverted, a lead of -4 or lower wins.
            bool vittoria = invertiCondizioneVittoria ? vantaggio <= -differenzaDiPunteggioPerEstremiDifficolta : vantaggio >= differenzaDiPunteggioPerEstremiDifficolta;
            // vinto and the callback depend on the automatic flag, but the return value reports
            // the win either way, so callers passing false must act on it.
            if (vittoria && chiamaCallbackVittoriaAutomatica)
            {
                vinto = true;
                // A null callback is skipped by the null-conditional call, yet vinto is still set.
                this.WaitAndDoAction(tempoAttesaVittoria, () => callbackVittoria?.Invoke(giocatore));
            }
            return vittoria;
        }

        public void GameFinishedSingle(CalveNor.TwoPlayers.Models.GameFinishedState gameFinishedState, bool canShowRatePopup, float delay = 0f, bool showAnimation = true)
        {
            // After delay, forwards to the Controller if present, which sets its own vinto and may
            // show animazioneFine or the rate popup, then stops every coroutine on this component.
            this.WaitAndDoAction(delay, () => {
                if(controller) controller.GameFinishedSingle(gameFinishedState, canShowRatePopup, showAnimation);
                StopAllCoroutines();
            });
        }
        
        public int GetPunteggioGiocatore(Giocatore giocatore) 
        {
            return punteggi.TryGetValue(giocatore, out int punteggio) ? punteggio : 0;
        }

        public Giocatore GetGiocatoreConPunteggioMaggiore() 
        {           
            // With no scores ROSSO is returned; on a tie, the tied entry the dictionary enumerates
            // first.
            return punteggi.Count == 0 ? Giocatore.ROSSO : punteggi.OrderByDescending(p => p.Value).First().Key;
        }

        public int GetDifferenzaPunteggi()
        {            
            // Two zeros pad the list so two values always exist: {5, 2} gives 3, {3} gives 3, none
            // gives 0, a lone -2 gives -2.
            var ordinati = punteggi.Values.OrderByDescending(p => p).Concat(new[] { 0, 0 }).ToList();
            return ordinati[0] - ordinati[1];
        }
        #endregion
    }
}
