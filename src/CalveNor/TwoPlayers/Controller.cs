using System;
using UnityEngine;
using UnityEngine.UI;
using CalveNor.Antistress.Models;
using CalveNor.TwoPlayers.Models;

namespace CalveNor.TwoPlayers
{
    /// <summary>
    /// Base class to manage the main game dynamics for a minigame. 
    /// </summary>
    public class Controller : MonoBehaviour
    {
        /// <summary>
        /// Single live instance kept across scene loads; Awake destroys any later duplicate.
        /// </summary>
        public static Controller instance;
        /// <summary>
        /// Read through controllerLivello, so this needs a ControllerLivello in the scene or it
        /// throws.
        /// </summary>
        internal Difficolta impostazioneDifficolta => controllerLivello.impostazioneDifficolta;

        public static Controller Instance => instance;

        public bool CPU => controllerLivello.CPU;
        internal bool vinto;

        [Header("UI")]
        /// <summary>
        /// Il testo del punteggio di ogni giocatore, nell'ordine di Giocatore (in single player il primo).
        /// </summary>
        public Text[] testiPunteggio;
        public RectTransform uiPunteggio;
        public RectTransform uiEsci;
        /// <summary>
        /// Mostrata a fine partita quando showAnimation è true.
        /// </summary>
        public GameObject animazioneFine;
        
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                // Survives scene changes, so game state set here carries into the next scene.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // A second Controller removes its whole GameObject, not just this component.
                Destroy(gameObject);
            }
        }
        
        /// <summary>
        /// Re-searched on every access with FindObjectOfType, which costs time each call and can
        /// return a different object after a scene change.
        /// </summary>
        private ControllerLivello controllerLivello => FindObjectOfType<ControllerLivello>();

        internal void InitilizeGame(string toyId, GameObject scenaAttiva)
        {
            // Adds a level controller to the active scene when none exists, so the Inizializza
            // call below has a target.
            if (controllerLivello == null)
                scenaAttiva.AddComponent<ControllerLivello>();
            
            // The toy id is stored in the GameObject tag.
            tag = toyId;
            
            controllerLivello.Inizializza();
        }
        
        /// <summary>
        /// Informs that the game is finished for a single player
        /// </summary>
        /// <param name="gameFinishedState"> The state with which the game ended.</param>
        /// <param name="canShowRatePopup"> If true, an opportunity to show the rate popup may arise.</param>
        /// <param name="showAnimation"> If true, a finishing animation will be shown. </param>
        public void GameFinishedSingle(CalveNor.TwoPlayers.Models.GameFinishedState gameFinishedState, bool canShowRatePopup, bool showAnimation)
        {
            vinto = gameFinishedState == GameFinishedState.SINGLE_WIN;
            if (showAnimation && animazioneFine) animazioneFine.SetActive(true);
            if (canShowRatePopup) RateApp.instance.Trigger();
        }
        
        internal void AttivaCoolDown(float gameRotation, Action inizializza) {
            // Marks the game rotation as chosen before running the callback; the gameRotation
            // argument is not used.
            CellarDoor.SetBool("GameRotationChosen", true);
            inizializza?.Invoke();
        }

        internal void Punto(Giocatore giocatore, int punteggioGiocatore)
        {
            int indice = (int)giocatore - 1;
            if (testiPunteggio != null && indice < testiPunteggio.Length) testiPunteggio[indice].text = punteggioGiocatore.ToString();
        }

        internal void ShowBannerAd()
        {
            AntistressGameObject.instance.banner.Show(BannerPlacement.InGame.ToString(), (shown, height) => Debug.Log("Banner shown: " + shown));
        }
        
        internal void ShowUIPunteggio(bool v)
        {
            uiPunteggio.gameObject.SetActive(v);
        }
        
        internal void MettiUIPunteggioInBasso()
        {
            MettiInBasso(uiPunteggio);
        }
        
        internal void MettiUIEsciInBasso()
        {
            MettiInBasso(uiEsci);
        }

        private static void MettiInBasso(RectTransform ui)
        {
            ui.anchorMin = new Vector2(ui.anchorMin.x, 0f);
            ui.anchorMax = new Vector2(ui.anchorMax.x, 0f);
            ui.pivot = new Vector2(ui.pivot.x, 0f);
            ui.anchoredPosition = new Vector2(ui.anchoredPosition.x, Mathf.Abs(ui.anchoredPosition.y));
        }
        
        internal void PuntoSingle(int score)
        {
            Punto(Giocatore.ROSSO, score);
        }
    }
    
    [System.Serializable]
    public class ValoreDifficolta
    {
        [SerializeField] private float valoreEasy;
        [SerializeField] private float valoreMedium;
        [SerializeField] private float valoreHard;
    }
}
