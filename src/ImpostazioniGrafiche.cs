using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// The graphics settings chosen for the device: the render pipeline asset in use.
/// </summary>
public class ImpostazioniGrafiche
{
    public static ImpostazioniGrafiche i { get; } = new ImpostazioniGrafiche();

    public UniversalRenderPipelineAsset grafichePredefinite;

    /// <summary>
    /// Puts the chosen pipeline asset in use.
    /// </summary>
    public void Inizia()
    {
        GraphicsSettings.renderPipelineAsset = grafichePredefinite;
    }
}
