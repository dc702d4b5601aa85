/*
 * Sets the shadow distance of a Universal Render Pipeline asset to distanzaMassima, either once in
 * Start when applicaOnStart is set or whenever ApplicaImpostazioni is called.
 */
using UnityEngine;

public class ImpostazioniShadowURP : MonoBehaviour
{
    [Header("Applica all'avvio")]
    public bool applicaOnStart;

    public float distanzaMassima;

    [SerializeField, Header("L'asset usato per il profilo settings (IMPOSTAZIONI VERE)")]
    private UnityEngine.Rendering.Universal.UniversalRenderPipelineAsset impostazioniRenderPipeline;

    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_27;

    private void Start()
    {
        if (applicaOnStart)
        {
            ApplicaImpostazioni();
        }
    }

    /// <summary>
    /// Shadows are drawn up to distanzaMassima.
    /// </summary>
    public void ApplicaImpostazioni()
    {
        // The field refers to the pipeline asset itself, so this changes rendering everywhere that
        // asset is used.
        impostazioniRenderPipeline.shadowDistance = distanzaMassima;
    }
}
