using UnityEngine;

/// <summary>
/// One finger (or the mouse) from the frame it touches the screen to the frame it lifts. The same
/// object is handed to every event of that touch, updated each frame by GestoreTocchi.
/// </summary>
[System.Serializable]
public class Tocco
{
    /// <summary>
    /// The touch's phase in this frame: Press on the frame it goes down, Keep while held, Release
    /// on the frame it lifts, Cancel when the system takes it away.
    /// </summary>
    public enum TipoTocco { Press, Keep, Release, Cancel }

    public TipoTocco tipoTocco;
    /// <summary>
    /// The finger's fingerId; the mouse is finger 0, as in InputUtil. A touch made by code
    /// (ToccoVirtuale's) keeps -1.
    /// </summary>
    public int idTocco = -1;
    /// <summary>
    /// A touch that went down on a command button, a Touchable that takes no drag (dragDisabled),
    /// not on an area the finger drags. A touch made by code (ToccoVirtuale's) has no Touchable and
    /// is none.
    /// </summary>
    public bool isCommandTocco() => touchable != null && touchable.dragDisabled;
    /// <summary>
    /// The Touchable that got onPress: it gets this touch's keep, drag and release wherever the
    /// finger goes. Null for a touch that went down over no Touchable.
    /// </summary>
    public Touchable touchable;

    /// <summary>Positions on the screen are in pixels.</summary>
    public Vector2 posizioneSchermo;
    /// <summary>Movement since the last frame.</summary>
    public Vector2 deltaPosizioneSchermo;
    /// <summary>Movement since the press.</summary>
    public Vector2 direzioneDaInizioTocco;
    /// <summary>Speed of the last frame's movement, in pixels per second.</summary>
    public float velocita;

    /// <summary>
    /// Positions in the world are on the plane facing the camera through the Touchable's position
    /// (through the world origin when there is no Touchable).
    /// </summary>
    public Vector3 posizioneMondo;
    public Vector3 posizioneMondoIniziale;
    public Vector3 deltaPosizioneMondo;

    /// <summary>The hit on the Touchable under the touch this frame; hit.collider is null when there is none.</summary>
    public RaycastHit hit;
    /// <summary>Every 3D collider along the touch's ray this frame, nearest first.</summary>
    public RaycastHit[] hits = new RaycastHit[0];

    /// <summary>The ZonaTouch of the collider under the touch this frame; null when it has none.</summary>
    public ZonaTouch zonaTouch => hit.collider != null ? hit.collider.GetComponentInParent<ZonaTouch>() : null;
    /// <summary>The touch as it was the frame before (null on the press).</summary>
    public Tocco toccoPrecedente;

    /// <summary>A direction given to a touch made by code (ToccoVirtuale's arrows, a spray).</summary>
    public Vector3 direzione;
    /// <summary>Set by whoever takes this touch for itself, so that others leave it alone.</summary>
    public bool isLocked;

    /// <summary>Time.time of the press.</summary>
    internal float orarioInizio;
    internal Touchable sopra;
    internal bool trascinato, premutoALungo;

    /// <summary>Keeps this frame's state as toccoPrecedente before the touch is read again.</summary>
    internal void RicordaPrecedente()
    {
        toccoPrecedente = null;
        toccoPrecedente = (Tocco)MemberwiseClone();
    }

    public Tocco(TipoTocco tipoTocco)
    {
        this.tipoTocco = tipoTocco;
    }
}
