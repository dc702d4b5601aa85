/*
 * An inspector component that makes its URP asset the default graphics of the ImpostazioniGrafiche
 * singleton, then calls Inizia on that singleton.
 */
using UnityEngine;

public class ImpostazioniGraficheDefault : MonoBehaviour {
    [Header("Impostare questo")]
    [SerializeField] private UnityEngine.Rendering.Universal.UniversalRenderPipelineAsset impostazioniRenderPipeline;

    [ButtonInspector]
    [SerializeField] private bool inspector_bottone_15;
    
    public void ImpostaDefault() {
        // The asset is assigned before Inizia runs, so grafichePredefinite already holds it when
        // Inizia starts.
        ImpostazioniGrafiche.i.grafichePredefinite = impostazioniRenderPipeline;
        ImpostazioniGrafiche.i.Inizia();
    }
}
