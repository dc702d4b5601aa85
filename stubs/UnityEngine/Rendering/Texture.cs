// Stand-in for UnityEngine.Texture, Texture2D (a real pixel array), RenderTexture, CustomRenderTexture, Graphics: nothing is drawn; Blit and ReadPixels copy pixels.
using System;
using UnityEngine.Experimental.Rendering;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, R8 = 63, RG16 = 62, ETC2_RGBA8 = 47, ASTC_6x6 = 50 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9, ARGB64 = 10, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, ARGBInt = 17, RGInt = 18, RInt = 19, BGRA32 = 20, RGB111110Float = 22, RG32 = 23, RGBAUShort = 24, RG16 = 25 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum RenderTextureMemoryless { None = 0, Color = 1, Depth = 2, MSAA = 4 }
    public enum CustomRenderTextureUpdateMode { OnLoad = 0, Realtime = 1, OnDemand = 2 }
    public enum CustomRenderTextureInitializationSource { TextureAndColor = 0, Material = 1 }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public TextureWrapMode wrapModeU { get => wrapMode; set => wrapMode = value; }
        public TextureWrapMode wrapModeV { get => wrapMode; set => wrapMode = value; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public virtual int mipmapCount => 1;
        public Vector2 texelSize => new Vector2(w > 0 ? 1f / w : 0f, h > 0 ? 1f / h : 0f);
        /// <summary>
        /// Always true in this stub, whereas Unity reports false for textures not marked readable
        /// or made unreadable through Apply.
        /// </summary>
        public bool isReadable => true;
        public uint updateCount { get; internal set; }
        public void IncrementUpdateCount() => updateCount++;

        // Pixel arrays are stored bottom row first, as Unity's GetPixels returns them.
        internal static Color Sample(Color[] px, int width, int height, int x, int y, TextureWrapMode wrap)
        {
            if (px == null || width <= 0 || height <= 0) return Color.clear;
            if (wrap == TextureWrapMode.Repeat) { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
            else { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); }
            return px[y * width + x];
        }
    }

    public class Texture2D : Texture
    {
        internal Color[] pixels;
        bool mips;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            format = textureFormat; mips = mipChain;
            Allocate(width, height);
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, int mipCount, bool linear) : this(width, height, textureFormat, mipCount != 1, linear) { }

        void Allocate(int width, int height)
        {
            w = Math.Max(0, width); h = Math.Max(0, height);
            pixels = new Color[w * h];
        }

        public TextureFormat format { get; private set; }
        public override int mipmapCount => mips ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(w, h)), 2)) : 1;
        public override int width { get => w; set { } }
        public override int height { get => h; set { } }
        public bool alphaIsTransparency { get; set; }

        static Texture2D white, black, gray;
        public static Texture2D whiteTexture => white != null ? white : (white = Filled(Color.white, "UnityWhite"));
        public static Texture2D blackTexture => black != null ? black : (black = Filled(Color.black, "UnityBlack"));
        public static Texture2D grayTexture => gray != null ? gray : (gray = Filled(new Color(0.5f, 0.5f, 0.5f, 0.5f), "UnityGrey"));
        static Texture2D Filled(Color c, string n)
        {
            var t = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = n };
            for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = c;
            return t;
        }

        public Color GetPixel(int x, int y) => Sample(pixels, w, h, x, y, wrapMode);
        /// <summary>
        /// Only one level is stored, so the mip level is ignored here, as in the other mip
        /// overloads, whereas Unity reads the requested mip.
        /// </summary>
        public Color GetPixel(int x, int y, int mipLevel) => GetPixel(x, y);
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= w || y >= h) return;
            pixels[y * w + x] = color;
        }
        public void SetPixel(int x, int y, Color color, int mipLevel) => SetPixel(x, y, color);

        /// Bilinear sample at normalised coordinates, pixel centres at (i + 0.5) / size.
        public Color GetPixelBilinear(float u, float v)
        {
            if (w == 0 || h == 0) return Color.clear;
            float x = u * w - 0.5f, y = v * h - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.LerpUnclamped(a, b, fy);
        }
        public Color GetPixelBilinear(float u, float v, int mipLevel) => GetPixelBilinear(u, v);

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int miplevel) => GetPixels();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel) => GetPixels(x, y, blockWidth, blockHeight);
        public void SetPixels(Color[] colors) => SetPixels(0, 0, w, h, colors);
        public void SetPixels(Color[] colors, int miplevel) => SetPixels(colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) => SetPixels(x, y, blockWidth, blockHeight, colors);

        public Color32[] GetPixels32() => Array.ConvertAll(pixels, c => (Color32)c);
        public Color32[] GetPixels32(int miplevel) => GetPixels32();
        public void SetPixels32(Color32[] colors) => SetPixels32(0, 0, w, h, colors);
        public void SetPixels32(Color32[] colors, int miplevel) => SetPixels32(colors);
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        /// <summary>
        /// Only counts updates in this stub, since pixels are read directly, whereas Unity uploads
        /// them to the GPU. The makeNoLongerReadable flag below is also ignored, so the texture
        /// stays readable.
        /// </summary>
        public void Apply() => IncrementUpdateCount();
        public void Apply(bool updateMipmaps) => Apply();
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) => Apply();

        public bool Reinitialize(int width, int height) { Allocate(width, height); return true; }
        public bool Reinitialize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; mips = hasMipMap; Allocate(width, height); return true; }
        [Obsolete] public bool Resize(int width, int height) => Reinitialize(width, height);
        [Obsolete] public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) => Reinitialize(width, height, format, hasMipMap);

        /// Copies the rectangle of RenderTexture.active's pixels (bottom-left origin) to (destX, destY); leaves the pixels as they were when nothing active holds pixels.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            var rt = RenderTexture.active;
            if (rt == null || rt.pixels == null) return;
            int sx = Mathf.RoundToInt(source.x), sy = Mathf.RoundToInt(source.y);
            int sw = Mathf.RoundToInt(source.width), sh = Mathf.RoundToInt(source.height);
            for (int j = 0; j < sh; j++)
                for (int i = 0; i < sw; i++)
                {
                    int x = sx + i, y = sy + j;
                    if (x < 0 || y < 0 || x >= rt.width || y >= rt.height) continue;
                    SetPixel(destX + i, destY + j, rt.pixels[y * rt.width + x]);
                }
        }
        public void ReadPixels(Rect source, int destX, int destY) => ReadPixels(source, destX, destY, true);

        // Not a real PNG: the bytes are a small header ("SIPX", width, height as int32) followed by RGBA32 pixels, which LoadImage reads back.
        public byte[] EncodeToPNG()
        {
            var bytes = new byte[12 + pixels.Length * 4];
            new[] { (byte)'S', (byte)'I', (byte)'P', (byte)'X' }.CopyTo(bytes, 0);
            BitConverter.GetBytes(w).CopyTo(bytes, 4);
            BitConverter.GetBytes(h).CopyTo(bytes, 8);
            for (int i = 0; i < pixels.Length; i++)
            {
                Color32 c = pixels[i];
                bytes[12 + i * 4] = c.r; bytes[13 + i * 4] = c.g; bytes[14 + i * 4] = c.b; bytes[15 + i * 4] = c.a;
            }
            return bytes;
        }
        /// <summary>
        /// Writes the same custom bytes as EncodeToPNG and ignores quality, whereas Unity produces
        /// a JPG file.
        /// </summary>
        public byte[] EncodeToJPG() => EncodeToPNG();
        public byte[] EncodeToJPG(int quality) => EncodeToPNG();

        /// Reads what EncodeToPNG wrote; other data (a real PNG or JPG) is refused and leaves the texture as it was.
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 12 || data[0] != 'S' || data[1] != 'I' || data[2] != 'P' || data[3] != 'X') return false;
            int nw = BitConverter.ToInt32(data, 4), nh = BitConverter.ToInt32(data, 8);
            if (nw < 0 || nh < 0 || data.Length < 12 + nw * nh * 4) return false;
            Allocate(nw, nh);
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = new Color32(data[12 + i * 4], data[13 + i * 4], data[14 + i * 4], data[15 + i * 4]);
            return true;
        }
        /// <summary>
        /// Ignores the data in this stub, whereas Unity fills the texture from the raw bytes in its
        /// format.
        /// </summary>
        public void LoadRawTextureData(byte[] data) { }
    }

    public class RenderTexture : Texture
    {
        internal Color[] pixels;
        bool created;
        static RenderTexture activeTexture;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            w = width; h = height; this.depth = depth; this.format = format;
        }
        public RenderTexture(int width, int height, int depth, GraphicsFormat format)
        {
            w = width; h = height; this.depth = depth; graphicsFormat = format;
        }
        public RenderTexture(RenderTexture textureToCopy)
        {
            w = textureToCopy.w; h = textureToCopy.h; depth = textureToCopy.depth; format = textureToCopy.format; graphicsFormat = textureToCopy.graphicsFormat;
        }

        public static RenderTexture active { get => activeTexture; set => activeTexture = value; }
        internal static void ResetActive() => activeTexture = null;

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public GraphicsFormat graphicsFormat { get; set; } = GraphicsFormat.R8G8B8A8_UNorm;
        public bool enableRandomWrite { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public int antiAliasing { get; set; } = 1;
        public bool sRGB => graphicsFormat == GraphicsFormat.R8G8B8A8_SRGB;
        public int volumeDepth { get; set; } = 1;

        /// <summary>
        /// Only marks the texture created and allocates no pixels. Until a Blit or FillFrom,
        /// ReadPixels from it leaves the destination as it was, unlike Unity, where a created
        /// texture can be read.
        /// </summary>
        public bool Create() { created = true; return true; }
        public void Release() { created = false; pixels = null; }
        public bool IsCreated() => created;
        public void DiscardContents() { pixels = null; }
        public void DiscardContents(bool discardColor, bool discardDepth) { if (discardColor) pixels = null; }
        public void MarkRestoreExpected() { }

        public static RenderTexture GetTemporary(int width, int height) => GetTemporary(width, height, 0, RenderTextureFormat.Default);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            // Makes a new texture on each call, whereas Unity pools temporary textures and may
            // hand back one released earlier.
            var rt = new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer" };
            rt.Create();
            return rt;
        }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) => GetTemporary(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) { temp?.Release(); }

        /// Fills the pixels from a source of the same or another size (nearest sample); the host's tests may use it to stand for what a camera drew.
        internal void FillFrom(Color[] src, int sw, int sh)
        {
            if (src == null || sw <= 0 || sh <= 0) { pixels = null; return; }
            pixels = new Color[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    pixels[y * w + x] = src[Math.Min(sh - 1, y * sh / Math.Max(1, h)) * sw + Math.Min(sw - 1, x * sw / Math.Max(1, w))];
        }
    }

    public class CustomRenderTexture : RenderTexture
    {
        public CustomRenderTexture(int width, int height) : base(width, height, 0) { }
        public CustomRenderTexture(int width, int height, RenderTextureFormat format) : base(width, height, 0, format) { }
        public CustomRenderTexture(int width, int height, GraphicsFormat format) : base(width, height, 0, format) { }
        public Material material { get; set; }
        public Material initializationMaterial { get; set; }
        public Texture initializationTexture { get; set; }
        public Color initializationColor { get; set; } = Color.white;
        public CustomRenderTextureInitializationSource initializationSource { get; set; }
        public CustomRenderTextureUpdateMode initializationMode { get; set; }
        public CustomRenderTextureUpdateMode updateMode { get; set; }
        public bool doubleBuffered { get; set; }
        public bool wrapUpdateZones { get; set; }
        public int shaderPass { get; set; }
        /// <summary>
        /// Initialize and both Update overloads do nothing here, whereas Unity renders the
        /// initialization and update materials into the texture.
        /// </summary>
        public void Initialize() { }
        public void Update() { }
        public void Update(int count) { }
    }

    public static class Graphics
    {
        /// Copies a Texture2D's or RenderTexture's pixels into the destination render texture; with another source the destination's pixels are dropped.
        public static void Blit(Texture source, RenderTexture dest)
        {
            if (dest == null) return;
            switch (source)
            {
                case Texture2D t: dest.FillFrom(t.pixels, t.width, t.height); break;
                case RenderTexture r when r.pixels != null: dest.FillFrom((Color[])r.pixels.Clone(), r.width, r.height); break;
                default: dest.pixels = null; break;
            }
        }
        /// <summary>
        /// The material and pass are ignored, so this is a plain pixel copy, whereas Unity renders
        /// the source through the material's shader.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) => Blit(source, dest);
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) => Blit(source, dest);
        /// <summary>
        /// Scale and offset are ignored, whereas Unity uses them to choose the part of the source
        /// that is copied.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) => Blit(source, dest);
        /// <summary>
        /// Does nothing in this stub, whereas Unity draws through the material into the active
        /// render target.
        /// </summary>
        public static void Blit(Texture source, Material mat) { }
        public static void CopyTexture(Texture src, Texture dst)
        {
            if (dst is RenderTexture r) Blit(src, r);
            else if (dst is Texture2D d && src is Texture2D s && s.width == d.width && s.height == d.height) d.SetPixels(s.GetPixels());
        }
        /// <summary>
        /// These draw calls do nothing here, whereas in Unity they render the mesh or texture.
        /// </summary>
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices) { }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
    }
}
