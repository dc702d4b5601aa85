// Stand-in for UnityEngine.Rendering (SortingGroup, GraphicsSettings, pipeline assets and enums), URP's assets and renderer features, and Experimental.Rendering's GraphicsFormat: plain state.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum IndexFormat { UInt16 = 0, UInt32 = 1 }
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum GraphicsDeviceType { Direct3D11 = 2, Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Direct3D12 = 18, Vulkan = 21 }

    public sealed class SortingGroup : Behaviour
    {
        string layerName = "Default";
        public string sortingLayerName { get => layerName; set => layerName = value ?? "Default"; }
        public int sortingLayerID { get => SortingLayers.NameToID(layerName); set => layerName = SortingLayers.IDToName(value); }
        public int sortingOrder { get; set; }
        public bool sortAtRoot { get; set; }
    }

    public abstract class RenderPipelineAsset : ScriptableObject { }

    public static class GraphicsSettings
    {
        internal static void Reset() { renderPipelineAsset = null; }
        public static RenderPipelineAsset renderPipelineAsset { get; set; }
        public static RenderPipelineAsset defaultRenderPipeline { get => renderPipelineAsset; set => renderPipelineAsset = value; }
        /// The asset set as renderPipelineAsset (null, as in the built-in pipeline, until something sets one).
        public static RenderPipelineAsset currentRenderPipeline => renderPipelineAsset;
        public static bool lightsUseLinearIntensity { get; set; }
        public static bool useScriptableRenderPipelineBatching { get; set; }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public enum MsaaQuality { Disabled = 1, _2x = 2, _4x = 4, _8x = 8 }
    public enum ShadowResolution { _256 = 256, _512 = 512, _1024 = 1024, _2048 = 2048, _4096 = 4096 }

    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        public float renderScale { get; set; } = 1f;
        public int msaaSampleCount { get; set; } = 1;
        public float shadowDistance { get; set; } = 50f;
        public int shadowCascadeCount { get; set; } = 1;
        public bool supportsHDR { get; set; } = true;
        public bool supportsCameraDepthTexture { get; set; }
        public bool supportsCameraOpaqueTexture { get; set; }
        public int maxAdditionalLightsCount { get; set; } = 4;
        public bool supportsDynamicBatching { get; set; }
        public bool useSRPBatcher { get; set; } = true;
        public ScriptableRendererData[] rendererDataList { get; set; } = new ScriptableRendererData[0];
    }

    public abstract class ScriptableRendererData : ScriptableObject
    {
        public List<ScriptableRendererFeature> rendererFeatures { get; } = new List<ScriptableRendererFeature>();
        /// <summary>
        /// Does nothing here; in URP, SetDirty marks the renderer data as changed so that the
        /// renderer is rebuilt with the new feature list.
        /// </summary>
        public void SetDirty() { }
    }

    public class ForwardRendererData : ScriptableRendererData { }
    public class UniversalRendererData : ForwardRendererData { }

    public abstract class ScriptableRendererFeature : ScriptableObject
    {
        bool active = true;
        public bool isActive => active;
        public void SetActive(bool active) => this.active = active;
        public abstract void Create();
    }

    /// URP keeps these settings inside its ambient-occlusion feature; the game casts the feature to them, so here they are the feature itself.
    public class ScreenSpaceAmbientOcclusionSettings : ScriptableRendererFeature
    {
        public float Intensity = 3f;
        public float DirectLightingStrength = 0.25f;
        public float Radius = 0.035f;
        public int SampleCount = 4;
        public bool Downsample;
        public override void Create() { }
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat { None = 0, R8_UNorm = 5, R8G8B8A8_SRGB = 8, R8G8B8A8_UNorm = 12, R16G16B16A16_SFloat = 48, R32G32B32A32_SFloat = 52, B8G8R8A8_SRGB = 88, B8G8R8A8_UNorm = 87 }
}
