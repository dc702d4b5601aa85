using System;
using UnityEngine;
using UnityEngine.UI;

public class ControllerGiardino:MonoBehaviour
{
    [Header("STRUMENTO")]
    public ControllerGiardino.Strumento strumento;
    public AnimationCurve curvaVento;
    public float distanzaOggetti;
    public float velocitaVento;
    public int coloreAttuale;
    public int numeroOggetti;
    public float potenzaVento;
    public float raggioDito;
    public float raggioTocco;
    public float velocitaCrescitaErba;
    public float velocitaTaglioErba;
    public float velocitaTocco;
    public float velocitaRitornoTocco;
    public float velocitaSuonoErba;
    public float altezzaTocco;
    public AudioClip[] suoniForbici;
    public Color[] coloriDisponibili;
    public ParticleSystem particellaErba;
    public ParticleSystem particellaFiori;
    public ParticleSystem particellaForbici;
    public Transform containerParticelle;
    public AudioClip suonoClick;
    public AudioSource suonoErba;
    public AudioSource suonoFiori;
    public Transform rotazioneSinistraErbaTransform;
    public Transform rotazioneDestraErbaTransform;
    public Transform verticeAltoSinistra;
    public Transform verticeBassoDestra;
    public GameObject prefabOggetto;
    public Transform containerOggetti;
    /// <summary>
    /// This is a public serialized array, so its length and contents are kept with the scene and
    /// can be edited in the inspector.
    /// </summary>
    public ControllerGiardino.Oggetto[] listaOggetti;
    [HeaderStackable]
    [SerializeField]
    private bool inspector_header_89;
    public Transform selettore;
    public GameObject selettoreColori;
    public Image bottoneFiore;
    public Image bottoneErba;
    public Image bottoneForbici;
    public Image bottoneTocca;
    private Quaternion rotazioneSinistraErba;
    private Quaternion rotazioneDestraErba;
    private bool isCrescendoErba;
    private bool isCrescendoFiori;
    private float rotazione;
    public bool usaFrameDispari;
    private bool framePari;
    private bool isSelettoreAperto;
    
    private void Start()
    {
    }
    
    public void AttivaFrameSkip(bool valore)
    {
    }
    private void Update()
    {
    }
    public void OnPress(Tocco tocco)
    {
    }
    public void OnKeep(Tocco tocco)
    {
    }
    public void OnRelease(Tocco tocco)
    {
    }
    public void CambiaColore(int colore)
    {
    }
    public void ApriSelettoreColori()
    {
    }
    public void ChiudiSelettoreColori()
    {
    }
    public void PremiBottoneFiore()
    {
    }
    public void PremiBottoneErba()
    {
    }
    public void PremiBottoneForbici()
    {
    }
    public void PremiBottoneTocco()
    {
    }
    private void FermaParticelle()
    {
    }
    
    private void EvidenziaPulsante(Image bottone)
    {
    }
    private void ColoraPulsanti(Color colore)
    {
    }
    /// <summary>
    /// Without Serializable, Unity would neither save listaOggetti nor show it in the inspector,
    /// and its entries would come back empty on load.
    /// </summary>
    [Serializable]
    public class Oggetto
    {
        public Vector3 posizione;
        public Transform filoErba;
        public Transform fiore;
        public Transform ombra;
        public SpriteRenderer spriteFiore;
        public Quaternion rotazioneFiloDestra;
        public Quaternion rotazioneFiloSinistra;
        public float percentualeX;
        public float influenzaTocco;
        public float influenzaToccoScala;
        public bool isToccato;
        public float valoreScala;
        public float valoreScalaWanted;
        
        /// <summary>
        /// Every parameter after valoreWanted is optional, so a call that passes only the target
        /// scale gets -1 for velocita and false for all three flags.
        /// </summary>
        public void ImpostaValoreScala(float valoreWanted, float velocita = -1f, bool cresci = false, bool fiore = false, bool nonInfluenzareFiore = false)
        {
        }
        public void Colora(Color colore)
        {
        }
        public void Taglia()
        {
        }
        public void Update()
        {
        }
        public void Ruota(float valore)
        {
        }
    }
    
    /// <summary>
    /// Unity stores enum fields by their integer value, so the explicit numbers keep the tool
    /// chosen in the inspector for strumento stable. Renumbering or reordering them changes which
    /// tool existing scenes and prefabs select.
    /// </summary>
    public enum Strumento
    {
        Erba = 0,
        Fiore = 1,
        Tocco = 2,
        Forbici = 3
    }
}
