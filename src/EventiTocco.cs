/// <summary>
/// Serializable group of twelve EventoTocco slots, from press through cancel; each one is created
/// when the object is constructed, so a freshly built instance holds no null slot.
/// </summary>
[System.Serializable]
public class EventiTocco {
    public EventoTocco onPress = new EventoTocco();
    public EventoTocco onEnter = new EventoTocco();
    public EventoTocco onKeep = new EventoTocco();
    public EventoTocco onExit = new EventoTocco();
    public EventoTocco onRelease = new EventoTocco();
    public EventoTocco onBeginDrag = new EventoTocco();
    public EventoTocco onDrag = new EventoTocco();
    public EventoTocco onTap = new EventoTocco();
    public EventoTocco onLongPress = new EventoTocco();
    public EventoTocco onSwipe = new EventoTocco();
    public EventoTocco onDoubleTap = new EventoTocco();
    public EventoTocco onCancel = new EventoTocco();
}
