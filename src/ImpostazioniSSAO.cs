/*
 * Copies its inspector values into the first renderer feature of a ForwardRendererData: whether it
 * is active, its intensity, its direct-light strength and its radius. Start applies them once, and
 * ApplicaImpostazioni can be called again after the fields change.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class ImpostazioniSSAO : MonoBehaviour
{
    [Header("---------ATTIVARE??")] public bool applicaOnStart = true;
    public bool attivo = false;
    [EnableIf(nameof(attivo))] [RangeStackable(0.1f, 2.0f)] public float intensita = 0.5f;
    [EnableIf(nameof(attivo))] [RangeStackable(0.0f, 2.0f)] public float potenzaLuceDiretta = 0.4f;
    [EnableIf(nameof(attivo))] [Tooltip("Raggio assorbimento occlusion")]
    public float raggio = 0.02f;

    [Header("---------SSAO rednerer")] [SerializeField]
    public UnityEngine.Rendering.Universal.UniversalRenderPipelineAsset impostazioniRenderPipeline;

    [SerializeField] private UnityEngine.Rendering.Universal.ForwardRendererData SSAO;
    [ButtonInspector] [SerializeField] private bool inspector_bottone_27;

    private void Start()
    {
        ApplicaImpostazioni();
    }

    public void ApplicaImpostazioni()
    {
        // Feature 0 must be the ambient-occlusion feature, because the cast below throws
        // InvalidCastException for any other type.
        SSAO.rendererFeatures[0].SetActive(attivo);
        // Create runs after SetActive, so the feature is rebuilt with its new active state.
        SSAO.rendererFeatures[0].Create();

        ScreenSpaceAmbientOcclusionSettings renderFeature = (ScreenSpaceAmbientOcclusionSettings)SSAO.rendererFeatures[0];
        
        Debug.Log(renderFeature);
        Debug.Log(raggio);
        // The values are written straight onto the feature object, so every call overwrites the
        // ones from the last call.
        renderFeature.DirectLightingStrength = potenzaLuceDiretta;
        renderFeature.Intensity = intensita;
        renderFeature.Radius = raggio;
    }

    void OnValidate()
    {
    }
}
