/*
 * Drives a shelf menu from inspector buttons and UI calls. AttivaScaffaleCrossPromotion blocks the
 * UI through BloccoUIManager, shows the quiet-pack block, overlay and quiet container, and slides
 * rect into view; it also logs an analytics event if the manager exists.
 * DisattivaScaffaleCrossPromotion undoes those steps and slides rect up. AggiungiScaffale goes
 * through Esegui, which closes that panel, adds a free shelf, moves the shelves' parent and the
 * quiet-pack block down, saves the library and marks the two-player controller as won.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GestoreMenu : MonoBehaviour
{
    public enum TipoScaffale
    {
        FREE,
        QUIET,
    }

    /// <summary>
    /// Each of these private bools only hosts a ButtonInspector button that calls the named method
    /// from the inspector. The bool values are not read by these methods.
    /// </summary>
    [SerializeField]
    [ButtonInspector(nameof(AggiungiScaffale))]
    private bool inspector_bottone_33;

    [Space]
    [SerializeField]
    [ButtonInspector(nameof(AttivaScaffaleCrossPromotion))]
    private bool inspector_bottone_37;

    [SerializeField]
    [ButtonInspector(nameof(FissaScrollRect))]
    private bool inspector_bottone_327;

    [SerializeField]
    [ButtonInspector(nameof(DisattivaScaffaleCrossPromotion))]
    private bool inspector_bottone_8;

    [Space]
    [SerializeField]
    [ButtonInspector(nameof(Annulla))]
    private bool inspector_bottone_31;

    [Header("In OnEnable (ad esempio)")]
    public CalveNor.TwoPlayers.Controller controller;
    public RectTransform rect;
    public RectTransform bloccoQuietPack;
    public RectTransform overlay;

    private float gapTraScaffali;

    public RectTransform containerScaffali; //I due gestori
    public RectTransform containerScaffaliFree;
    public RectTransform containerScaffaliQuiet;

    public GameObject prefabScaffaleFree;
    public GameObject prefabScaffaleQuiet;

    private bool canUndo;

    public void AggiungiScaffale()
    {
        Esegui(TipoScaffale.FREE);
    }

    private void Annulla()
    {

    }

    public void AttivaScaffaleCrossPromotion()
    {
        // UI blocking is switched on through BloccoUIManager's singleton before the local overlay
        // and block objects are shown.
        BloccoUIManager.Instance.AttivaOverlay();
        BloccoUIManager.Instance.AttivaBlocco();

        bloccoQuietPack.gameObject.SetActive(true);
        overlay.gameObject.SetActive(true);

        containerScaffaliQuiet.gameObject.SetActive(true);

        // Tweens the local position over one second. DisattivaScaffaleCrossPromotion tweens
        // anchoredPosition instead.
        rect.DOLocalMove(new Vector3(1345, 725, 0), 1f);

        if (AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.EditorTitoloPosizioneAperturaBloccoQuietPack(new APosizioneAperturaBloccoQuietPack(APosizioneAperturaBloccoQuietPack.PosizioneAperturaBloccoQuietPackEnum.FILMATO_AGGIUNTA_VENDITA));
        }
    }

    public void DisattivaScaffaleCrossPromotion()
    {
        BloccoUIManager.Instance.DisattivaOverlay();
        BloccoUIManager.Instance.DisattivaBlocco();

        overlay.gameObject.SetActive(false);
        // Esegui calls this method before it fills bloccoQuietPack, so the block may still be null
        // here.
        if (bloccoQuietPack != null) bloccoQuietPack.gameObject.SetActive(false);
        containerScaffaliQuiet.gameObject.SetActive(false);

        // Uses the current local x as the anchored x and tweens y to 3387 over one second.
        rect.DOAnchorPos(new Vector3(rect.transform.localPosition.x, 3387, 0), 1f);
    }

    private void Esegui(TipoScaffale tipo)
    {
        canUndo = true;
        // Calling this first means that adding a shelf always closes the cross-promotion panel.
        DisattivaScaffaleCrossPromotion(); //OPZIONALE!

        if (containerScaffali == null)
        {
            // When containerScaffali is not set in the inspector, it falls back to the scene
            // object named "Scaffali".
            containerScaffali = GameObject.Find("Scaffali").GetComponent<RectTransform>();
        }

        if (tipo == TipoScaffale.FREE)
        {
            // The new shelf is parented to containerScaffaliFree, while the curve test below
            // counts the children of containerScaffali.
            LibreriaScaffale scaffaleFree = Instantiate(prefabScaffaleFree, containerScaffaliFree.transform).GetComponent<LibreriaScaffale>();
            

            bool conCurveAggiunte = false;
            // Curves are added when the child count is a multiple of 3. For example, 0, 3 or 6
            // children give true, and 4 gives false.
            if (containerScaffali.transform.childCount % 3 == 0) conCurveAggiunte = true;

            scaffaleFree.AggiungiScaffale(conCurveAggiunte);

            float gap = 0;
            // If the block is unset, the first quiet child becomes the block. The gap comes from
            // the last quiet child: its anchored y minus half its height. For example, y -1000 and
            // height 400 give -1200.
            if (bloccoQuietPack == null)
            {
                bloccoQuietPack = containerScaffaliQuiet.transform.GetChild(0).GetComponent<RectTransform>();
                RectTransform massimoRect = containerScaffaliQuiet.transform.GetChild(containerScaffaliQuiet.transform.childCount - 1).GetComponent<RectTransform>();
                gap = massimoRect.anchoredPosition.y - (massimoRect.sizeDelta.y / 2);
            }
            else
            {
                // Otherwise the gap is the anchored y of the last sibling under
                // containerScaffali's parent.
                gap = containerScaffali.transform.parent.GetChild(containerScaffali.transform.parent.childCount - 1).GetComponent<RectTransform>().anchoredPosition.y;
            }
            // This local rect hides the field of the same name; only containerScaffali's parent is
            // moved.
            RectTransform rect = containerScaffali.transform.parent.GetComponent<RectTransform>(); //Recupero il genitore per ridefinirgli la posizione
            // For example, a gap of -1200 puts the parent at anchored y -3200.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, gap - 2000);
            // Each added shelf moves the block a further 2200 down, so repeated adds accumulate.
            bloccoQuietPack.anchoredPosition = bloccoQuietPack.anchoredPosition + new Vector2(0, -2200);

            SalvataggioUtils.Instance.GeneraSalvataggioCasaLibreria();
        }

        //VITTORIA PROVVISORIA
        DataManager.Instance.Inventario.primaPosizioneParcheggiataLibri = 1;
        // Runs for any tipo, including QUIET, which has no branch above. The first Controller
        // found in the scene is marked won.
        FindObjectOfType<CalveNor.TwoPlayers.Controller>().vinto = true;
    }

    //PROV
    public void FissaScrollRect()
    {
        if(rect == null)
        {
            // Falls back to containerScaffali's own RectTransform when rect is unset.
            rect = containerScaffali.GetComponent<RectTransform>();
        }

        // A height of 500000 leaves room for any number of shelves, and anchored y 0 puts the
        // content back at its start.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, 500000);
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0);

        // The ScrollRect three parents above containerScaffali is given that container as its
        // content.
        containerScaffali.transform.parent.parent.parent.GetComponent<ScrollRect>().content = containerScaffali.GetComponent<RectTransform>();
    }
}
