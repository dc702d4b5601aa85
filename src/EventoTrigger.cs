/*
 * MonoBehaviour holding a UnityEvent, flags for raising it from Start or OnEnable, and an optional
 * SendMessage method name, with ChiamaEvento as the public entry point. Unity calls OnEnable each
 * time the object is enabled, and on the first enable it runs before Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventoTrigger : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    public void ChiamaEvento()
    {
    }

    [Tooltip("Il messaggio viene chiamato al primo frame di gioco")]
    public bool onStart;

    [Tooltip("Il messaggio viene chiamato ogni volta che l'oggetto viene riabilitato")]
    public bool onEnable;

    [Tooltip("Se vuoi puoi anche lanciare un SendMessage() standard")]
    public bool usaSendMessage;

    [EnableIf("usaSendMessage")]
    public string sendMessage;

    [Tooltip("Evento che viene triggerato")]
    public UnityEvent evento;

    /// <summary>
    /// SerializeField makes this private flag saved and shown in the inspector, where it sits under
    /// the ButtonInspector attribute.
    /// </summary>
    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_17;
}
