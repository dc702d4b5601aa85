using UnityEngine;
using FD.Dev;

/// <summary>
/// Scales this object from the size of a SpriteRenderer. It can run once at Start, every frame, or
/// when Regola is called.
/// </summary>
[AddComponentMenu("Tools/AspectRatioFitter3D")]
public class AspectRatioFitter3D : MonoBehaviour
{
    [Header("Quando applicare la scala:"), Tooltip("Applica modifiche al trigger dell'evento"), Space(2)]
    public bool onStart = false;
    [Header("Aggiornamento continuo:")]
    public bool onUpdate = false;

    #region HeaderStackable
    /// <summary>
    /// Stays enabled while no SpriteRenderer is assigned, so the missing reference is visible in
    /// the inspector.
    /// </summary>
    [HeaderStackable("Requisiti minimi:", "Spazio"), EnableIf("IsSpriteRendererAssegnato", false), Space(2)]
    [SerializeField] bool inspector_header_17;

    public SpriteRenderer quadratoDaTenereNellaVista;
    #endregion

    #region HeaderStackable
    [HeaderStackable("Modello:", "Spazio"), EnableIf("IsTelecameraAssegnata", false)]
    [SerializeField] bool inspector_header_11;

    public Camera telecamera;
    #endregion

    //-------------------------------------------------------------
    //                  Metodi
    //-------------------------------------------------------------
    #region IsAssegnata
    /// <summary>
    /// Controlla se il riferimento al quadrato da inquadrare nella vista è assegnato
    /// </summary>
    bool IsSpriteRendererAssegnato()
    {
        return quadratoDaTenereNellaVista != null;
    }

    /// <summary>
    /// Controlla se il riferimento alla telecamera è assegnata
    /// </summary>
    bool IsTelecameraAssegnata()
    {
        return telecamera != null;
    }
    #endregion

    /// <summary>
    /// Se attivo, applica la scala all'avvio
    /// </summary>
    void Start()
    {
        if (onStart)
        {
            Regola();
        }
    }

    /// <summary>
    /// Se la scala viene eseguita in ogni frame, aggiorna la scala
    /// </summary>
    void Update()
    {
        if(onUpdate)
        {
            Regola();
        }
    }

    /// <summary>
    /// Comando per aggiornare la scala del modello
    /// </summary>
    public void Regola()
    {
        // The sprite size is a Vector2, so only X and Y are set and Z keeps its current value. For
        // example, a size of (20, 10) gives a scale of (2, 1, z). This throws if quadratoDaTenereNellaVista
        // is null.
        Vector2 dimensione = quadratoDaTenereNellaVista.size / 10f;
        transform.localScale = new Vector3(dimensione.x, dimensione.y, transform.localScale.z);
    }

    /// <summary>
    /// Funzione di Reset che viene attivata quando si mette lo script come componente
    /// </summary>
    void Reset()
    {
        // Runs when the component is added or reset in the editor. It fills in the scene's main
        // camera, which can be null.
        telecamera = Camera.main;
    }
}
