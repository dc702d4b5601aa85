/*
 * A ScriptableObject asset, made from the asset menu, that holds one build's settings. These cover
 * the platform, APK name, identifier, extra defines and Android icon, the update-check and
 * first-launch video flags, the ad network with its interstitial and rewarded flags, purchases and
 * donations, and the rating, suggestion, cross-promotion and splash switches. The private
 * inspector_ bools are never read in code and carry attributes only, to draw separator lines and
 * section headers in the inspector.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Presonalizzate/ImpostazioniBuild")]
public class ImpostazioniBuild : ScriptableObject{
    [Header("Inserire nomePo (Platform)")]
    public TipoBuild tipoBuild;
    [Header("Inserire nome gioco per APK (se presente)")]
    public string nomeGiocoApk;
    public string buildIdentifier;
    public string customDefines;
    public Texture2D iconaAndroid;
    
    [LineHorizontalStackable]
    [SerializeField] private bool inspector_lineaOrizzontale_27;
    [SerializeField] [HeaderStackable("Controllo aggiornamenti")] private bool inspector_header_29;
    [Header("Inserire nomePo (Aggiornamenti)")]
    public bool quietPackBloccato;
    [Header("Videata in cui si importano i video al primo avvio")]
    public bool videoQuietPackAttivo;

    [LineHorizontalStackable]
    [SerializeField] private bool inspector_lineaOrizzontale_34;
    [SerializeField] [HeaderStackable("Attivare varie (Solo una per build)")] private bool inspector_header_21;
    [Header("Impostare la piattaforma per le attivazioni seguenti")]
    public TipoAdNetwork adNetwork;
    
    /// <summary>
    /// EnableIf lets this be edited only while adNetwork is AdMob, and the next flag works the same
    /// way.
    /// </summary>
    [EnableIf(nameof(adNetwork), TipoAdNetwork.AdMob), Header("AdMob")] public bool interstitialAdAttivi;
    [EnableIf(nameof(adNetwork), TipoAdNetwork.AdMob), Header("AdMob")] public bool rewardedAdAttivi;

    [SerializeField] [LineHorizontalStackable] private bool inspector_lineaOrizzontale_30;
    [SerializeField] [HeaderStackable("Pubblicità")] private bool inspector_header_22;
    [Header("Inapp purchase")]
    public bool iapManagerAttivo;
    
    [Header("Donazioni")]
    public bool donazioniAttive;

    [LineHorizontalStackable]
    [SerializeField] private bool inspector_lineaOrizzontale_32;
    [SerializeField] [HeaderStackable("Monetizzazioni")] private bool inspector_header_23;
    [Header("Valutazione")]
    public bool valutazioneAttiva;
    [Header("Suggestion")]
    public bool suggestionAttiva;
    [Header("Cross Promotion")]
    public bool crossPromotionAttiva;
    
    [Header("Splash screen")] 
    public bool splashScreenAttivo;

    public bool IsAdAttivi()
    {
        // This is true when at least one ad kind is on. adNetwork is not checked here, only the
        // two flags.
        return interstitialAdAttivi || rewardedAdAttivi;
    }

    void OnValidate()
    {
    }
}
