using UnityEngine;

/// <summary>
/// Makes its collider, or its children's, touchable: GestoreTocchi raises on eventi the phases of
/// the touches over it. A disabled Touchable is passed over by new touches.
/// </summary>
public class Touchable : MonoBehaviour
{
    public EventiTocco eventi = new EventiTocco();
    [Tooltip("Non riceve onBeginDrag e onDrag")] public bool dragDisabled;
    /// <summary>The touch that last pressed it, until a release or a cancel; null otherwise.</summary>
    [HideInInspector] public Tocco tocco;
    /// <summary>
    /// Another touch system's flags (a release in time, a press held, a drag past its distance) and
    /// UI anchors, read by the paper shredder; nothing in this game's touch system sets them.
    /// </summary>
    [HideInInspector] public bool timeUp, timeDown, dist;
    [HideInInspector] public RectTransform[] anchors = new RectTransform[0];

    [Header("Soglie")]
    [Tooltip("Pixel oltre i quali il tocco diventa un trascinamento")] public float sogliaDrag = 10f;
    [Tooltip("Secondi entro cui un tocco senza trascinamento è un tap")] public float tempoTap = 0.3f;
    [Tooltip("Secondi di tocco fermo per il long press")] public float tempoLongPress = 0.6f;
    [Tooltip("Secondi massimi fra due tap per il doppio tap")] public float tempoDoppioTap = 0.3f;
    [Tooltip("Pixel al secondo, dalla pressione al rilascio, oltre i quali un trascinamento è uno swipe")] public float velocitaSwipe = 800f;

    internal float orarioUltimoTap = float.NegativeInfinity;

    void Update() => GestoreTocchi.Aggiorna();

    public void PressInvoke(Tocco tocco)
    {
        this.tocco = tocco;
        eventi.onPress.Invoke(tocco);
    }

    public void ReleaseInvoke(Tocco tocco)
    {
        this.tocco = null;
        eventi.onRelease.Invoke(tocco);
    }

    /// <summary>
    /// Streams a held touch to the pattern of Touchables lying under this one along its ray (pieces
    /// behind a board that takes the touch): onExit to the one it leaves, onEnter to the one it
    /// moves onto. A null touch leaves the pattern.
    /// </summary>
    public void StremmingOnPattern(Tocco tocco)
    {
        Touchable sotto = null;
        if (tocco != null)
            foreach (RaycastHit hit in tocco.hits)
            {
                Touchable touchable = hit.collider.GetComponentInParent<Touchable>();
                if (touchable == null || touchable == this || !touchable.isActiveAndEnabled) continue;
                sotto = touchable;
                break;
            }
        if (sotto == sottoPattern) return;
        if (sottoPattern != null) sottoPattern.eventi.onExit.Invoke(tocco);
        if (sotto != null) sotto.eventi.onEnter.Invoke(tocco);
        sottoPattern = sotto;
    }

    Touchable sottoPattern;

    /// <summary>
    /// Hands this Touchable's touches to a Bottone: press, release, drag and leaving reach its
    /// pointer methods, and a cancelled touch leaves it.
    /// </summary>
    public void Set(Bottone bottone)
    {
        eventi.onPress.AddListener(bottone.OnPointerDown);
        eventi.onRelease.AddListener(bottone.OnPointerUp);
        eventi.onBeginDrag.AddListener(bottone.OnBeginDrag);
        eventi.onDrag.AddListener(bottone.OnDrag);
        eventi.onExit.AddListener(bottone.OnPointerExit);
        eventi.onCancel.AddListener(bottone.OnPointerExit);
    }

    public void CancelInvoke(Tocco tocco)
    {
        this.tocco = null;
        eventi.onCancel.Invoke(tocco);
    }
}
