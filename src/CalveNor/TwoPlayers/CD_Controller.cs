using System;
using UnityEngine;
using calveNor.antistress;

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
            controllerLivello.GameFinishedSingle(gameFinishedState, canShowRatePopup, showAnimation: showAnimation);
        }
        
        internal void AttivaCoolDown(float gameRotation, Action inizializza) {
            // Marks the game rotation as chosen before running the callback; the gameRotation
            // argument is not used.
            PlayerPrefsX.Bool.SetBool(PlayerPrefsX.GameRotationChosen(), true);
            inizializza?.Invoke();
        }

        internal void Punto(Giocatore giocatore, int punteggioGiocatore)
        {
        }

        internal void ShowBannerAd()
        {}
        
        internal void ShowUIPunteggio(bool v)
        {}
        
        internal void MettiUIPunteggioInBasso()
        {}
        
        internal void MettiUIEsciInBasso()
        {}
        
        internal void PuntoSingle(int score)
        {}
    }
    
    [System.Serializable]
    public class ValoreDifficolta
    {
        [SerializeField] private float valoreEasy;
        [SerializeField] private float valoreMedium;
        [SerializeField] private float valoreHard;
    }
}
