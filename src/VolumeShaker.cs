using System;
using UnityEngine;

/// <summary>
/// Script per registrare automaticamente questo oggetto come volume aggiuntivo (Volume Shaker).
/// </summary>
public class VolumeShaker : MonoBehaviour
{
    [Tooltip("Se TRUE il gioco avra' piu' effetto shake, piu' ti avvicini ad esso")]
    public bool attivo = true;
    [Tooltip("Il moltiplicatore esercitato nel centro degli shake")]
    [Range(0f, 100f)] public float intensitaAlCentro = 50f;
    [Tooltip("Distribuzione dell'effetto nel raggio, quanto incide mentre ci si avvicina al centro, ecc..")]
    public AnimationCurve curvaFalloff = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    [Tooltip("A che distanza iniziare a vedere effetto del volume.")]
    public float raggio = 20f;

    [Header("Informa VolumeShaker Observer?")]
    [Tooltip("Invia messaggio a eventuale VolumeShakerObserver, quando questo volume viene creato.")]
    public bool mandaEventiObserver = true;
    [Tooltip("Quando il volume shaker si registra automaticamente")]
    [EnableIf("mandaEventiObserver", true)]
    public TipoNotificaRegister notificaRegister = TipoNotificaRegister.OnStart;
    [Tooltip("Quando il volume shaker si de-registra automaticamente")]
    [EnableIf("mandaEventiObserver", true)]
    public TipoNotificaUnregister notificaUnregister = TipoNotificaUnregister.OnDisable;

    //Struttura gizmo
    [Header("Cosa disegnare:")]
    public TipoGizmos disegnaGizmo = TipoGizmos.SoloSelected;
    public enum TipoGizmos { Mai, Sempre, SoloSelected }

    // Propietà funzioni

    public bool IsRegisterOnStart() { return (mandaEventiObserver == true && (notificaRegister == TipoNotificaRegister.OnStart)) ? true : false; }
    public bool IsRegisterOnAwake() { return (mandaEventiObserver == true && (notificaRegister == TipoNotificaRegister.OnAwake)) ? true : false; }
    public bool IsRegisterOnEnable() { return (mandaEventiObserver == true && (notificaRegister == TipoNotificaRegister.OnEnable)) ? true : false; }
    public bool IsRegisterManuale() { return (mandaEventiObserver == true && (notificaRegister == TipoNotificaRegister.Manuale)) ? true : false; }

    public bool IsUnregisterOnDisable() { return (mandaEventiObserver == true && (notificaUnregister == TipoNotificaUnregister.OnDisable)) ? true : false; }
    public bool IsUnregisterOnDestroy() { return (mandaEventiObserver == true && (notificaUnregister == TipoNotificaUnregister.OnDestroy)) ? true : false; }
    public bool IsUnregisterManuale() { return (mandaEventiObserver == true && (notificaUnregister == TipoNotificaUnregister.Manuale)) ? true : false; }


    #region Registrazione messaggio
    public enum TipoNotificaRegister { OnStart, OnEnable, OnAwake, Manuale };
    public enum TipoNotificaUnregister { OnDestroy, OnDisable, Manuale };
    #endregion

    #region FUNZIONI PRIVATE
    private bool IsPlaying() { return (Application.isPlaying); }

    void Awake()
    {
        // Infoma gameManager di questo oggetto.
        if (mandaEventiObserver && VolumeShakerObserver.Instance != null) { VolumeShakerObserver.Instance.Awake(this); }
    }
    void Start()
    {
        // Registra questo volume (informa gameManager di questo oggetto)
        if (mandaEventiObserver && VolumeShakerObserver.Instance != null && notificaRegister == TipoNotificaRegister.OnStart)
        {
            VolumeShakerObserver.Instance.Start(this);
            VolumeShakerObserver.Instance.RegistraVolume(this);
        }
    }
    void OnEnable()
    {
        if (IsPlaying())
        {
            // Registra questo volume (informa gameManager di questo oggetto)
            if (mandaEventiObserver && VolumeShakerObserver.Instance != null && notificaRegister == TipoNotificaRegister.OnEnable)
            {
                VolumeShakerObserver.Instance.OnEnable(this);
                VolumeShakerObserver.Instance.RegistraVolume(this);
            }
        }
    }
    void OnDisable()
    {
        if (IsPlaying())
        {
            if (!IsUnregisterManuale())
            {
                // Unregistra questo volume (informa gameManager di questo oggetto)
                if (mandaEventiObserver && VolumeShakerObserver.Instance != null)
                {
                    VolumeShakerObserver.Instance.OnDisable(this);
                    VolumeShakerObserver.Instance.UnregistraVolume(this);
                }
            }
        }
    }
    void OnDestroy()
    {
        if (IsPlaying())
        {
            if (!IsUnregisterManuale())
            {
                // Unregistra questo volume (informa gameManager di questo oggetto)
                if (mandaEventiObserver && VolumeShakerObserver.Instance != null)
                {
                    VolumeShakerObserver.Instance.OnDestroy(this);
                    VolumeShakerObserver.Instance.UnregistraVolume(this);
                }
            }
        }
    }
    #endregion

    #region FUNZIONI PUBBLICHE (usale in standalone)
    public void RegistraVolume()
    {
        if (mandaEventiObserver)
        {
            VolumeShakerObserver.Instance.RegistraVolume(this);
        }
        else { Debug.LogWarning(gameObject.name + " ha provato a registrarsi ma la registrazione e' disabilitata, abilitala!"); }
    }
    public void UnregistraVolume()
    {
        if (mandaEventiObserver) { VolumeShakerObserver.Instance.UnregistraVolume(this); }
        else { Debug.LogWarning(gameObject.name + " ha provato a deregistrarsi ma la registrazione e' disabilitata, abilitala!"); }
    }
    #endregion

    #region GIZMO
    void OnDrawGizmos() { DisegnaGizmo(); }
    void OnDrawGizmosSelected() { DisegnaGizmo(); }

    [SerializeField] [ButtonInspector(nameof(RegistraVolume))] [EnableIf("IsRegisterManuale")] private bool inspector_bottone_62;
    [SerializeField] [ButtonInspector(nameof(UnregistraVolume))] [EnableIf("IsUnregisterManuale")] private bool inspector_bottone_61;

    private void DisegnaGizmo()
    {
        bool disegna = false;
        bool selezionato = false;
#if UNITY_EDITOR
        selezionato = UnityEditor.Selection.activeGameObject == this.gameObject;
#endif
        if (disegnaGizmo == TipoGizmos.Sempre || (disegnaGizmo == TipoGizmos.SoloSelected && selezionato)) { disegna = true; }

        // Disegna Gizmo
        if (disegna == true)
        {
            Color c = Color.red;
            Gizmos.color = new Color(c.r, c.g, c.b, 0.2f);
            Gizmos.DrawSphere(transform.position, raggio);
            c = Color.blue;
            Gizmos.color = new Color(c.r, c.g, c.b, 0.2f);
            Gizmos.DrawWireSphere(transform.position, raggio);
        }
    }
    #endregion
}
