using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// What the device's render pipeline offers, for choosing render texture formats.
/// </summary>
public static class UtilityUnity
{
    public static bool SupportoColoreHDR()
    {
        return GraphicsSettings.currentRenderPipeline is UniversalRenderPipelineAsset pipeline && pipeline.supportsHDR;
    }

    public static bool SupportoDepthBuffer()
    {
        return GraphicsSettings.currentRenderPipeline is UniversalRenderPipelineAsset pipeline && pipeline.supportsCameraDepthTexture;
    }
}
