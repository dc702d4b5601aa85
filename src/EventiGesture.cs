/*
 * Serializable group of EventoGesture slots for the begin, keep, pinch, pan, rotate, end and
 * cancel phases; unlike EventiTocco, no field is initialised here.
 */
using UnityEngine;
[System.Serializable]
public class EventiGesture {
    public EventoGesture onGestureBegin;
    public EventoGesture onGestureKeep;
    public EventoGesture onPinchBegin;
    public EventoGesture onPinchChanged;
    public EventoGesture onPanBegin;
    public EventoGesture onPanChanged;
    public EventoGesture onRotateBegin;
    public EventoGesture onRotateChanged;
    public EventoGesture onGestureEnd;
    public EventoGesture onGestureCancel;
}
