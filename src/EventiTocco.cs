/// <summary>
/// Serializable, so each touch phase gets its own slot in the Inspector.
/// </summary>
[System.Serializable]
public class EventiTocco {
    public EventoTocco onPress;
    public EventoTocco onEnter;
    public EventoTocco onKeep;
    public EventoTocco onExit;
    public EventoTocco onRelease;
    public EventoTocco onBeginDrag;
    public EventoTocco onDrag;
    public EventoTocco onTap;
    public EventoTocco onLongPress;
    public EventoTocco onSwipe;
    public EventoTocco onDoubleTap;
    public EventoTocco onCancel;
}
