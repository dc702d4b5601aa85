// Stand-in for UnityEngine.Renderer and its kinds (mesh, skinned, sprite, line, trail), MeshFilter and TextMesh: plain state; bounds computed from the transform.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public enum TextAlignment { Left, Center, Right }

    public class Renderer : Component
    {
        Material[] materialSlots = new Material[0];
        internal MaterialPropertyBlock block;
        string layerName = "Default";

        public bool enabled { get; set; } = true;
        /// <summary>
        /// True while enabled and active in the hierarchy in this stub. Unity's isVisible instead
        /// follows whether any camera actually renders the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get => layerName; set => layerName = value ?? "Default"; }
        public int sortingLayerID { get => SortingLayers.NameToID(layerName); set => layerName = SortingLayers.IDToName(value); }
        public int rendererPriority { get; set; }
        public uint renderingLayerMask { get; set; } = 1;
        public bool allowOcclusionWhenDynamic { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public Transform probeAnchor { get; set; }

        internal virtual Bounds? LocalBounds() => null;

        public Bounds localBounds
        {
            get => LocalBounds() ?? new Bounds(Vector3.zero, Vector3.one);
            // Setting localBounds is ignored in this stub, whereas Unity keeps the value as an
            // override of the computed bounds.
            set { }
        }

        /// The world box around the local bounds (those of the mesh or sprite, else a unit box) placed by the transform.
        public Bounds bounds
        {
            get
            {
                var local = localBounds;
                var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
                Vector3 mn = local.min, mx = local.max;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) == 0 ? mn.x : mx.x, (i & 2) == 0 ? mn.y : mx.y, (i & 4) == 0 ? mn.z : mx.z)));
                return b;
            }
            // Setting bounds is ignored here, whereas Unity keeps the set world box as an override
            // of the computed one.
            set { }
        }

        public Material sharedMaterial
        {
            get => materialSlots.Length > 0 ? materialSlots[0] : null;
            set => SetSlot(0, value, false);
        }

        public Material[] sharedMaterials
        {
            get => (Material[])materialSlots.Clone();
            set => materialSlots = value == null ? new Material[0] : (Material[])value.Clone();
        }

        /// The renderer's own copy of its first material, made on first use as Unity does.
        public Material material
        {
            get
            {
                if (materialSlots.Length == 0) SetSlot(0, new Material(Shader.Find("Standard")) { name = "Default-Material" }, true);
                return Own(0);
            }
            set => SetSlot(0, value, true);
        }

        public Material[] materials
        {
            get { for (int i = 0; i < materialSlots.Length; i++) Own(i); return (Material[])materialSlots.Clone(); }
            set { materialSlots = value == null ? new Material[0] : (Material[])value.Clone(); foreach (var m in materialSlots) if (m != null) m.owner = this; }
        }

        public void GetSharedMaterials(List<Material> m) { m.Clear(); m.AddRange(materialSlots); }
        public void GetMaterials(List<Material> m) { m.Clear(); m.AddRange(materials); }

        // A material belongs to the renderer that made or was given it through material(s); any other is copied on first use.
        Material Own(int i)
        {
            var m = materialSlots[i];
            if (m != null && !ReferenceEquals(m.owner, this))
                materialSlots[i] = new Material(m) { name = m.name + " (Instance)", owner = this };
            return materialSlots[i];
        }

        void SetSlot(int i, Material m, bool owned)
        {
            if (materialSlots.Length <= i) Array.Resize(ref materialSlots, i + 1);
            materialSlots[i] = m;
            if (owned && m != null) m.owner = this;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = properties == null ? null : properties.Copy();
        /// <summary>
        /// The material index is dropped, so one block serves every slot in this stub, whereas
        /// Unity keeps a separate block per material index.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => SetPropertyBlock(properties);
        public void GetPropertyBlock(MaterialPropertyBlock dest) { if (dest != null) dest.CopyFrom(block); }
        /// <summary>
        /// Returns the single shared block whatever the index, whereas Unity returns the block set
        /// for that index.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex) => GetPropertyBlock(dest);
        public bool HasPropertyBlock() => block != null && !block.isEmpty;
    }

    internal static class SortingLayers
    {
        static readonly List<string> names = new List<string> { "Default" };
        public static int NameToID(string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
        public static string IDToName(int id) => id >= 0 && id < names.Count ? names[id] : "Default";
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds? LocalBounds() => GetComponent<MeshFilter>()?.sharedMesh?.bounds;
        public Mesh additionalVertexStreams { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public bool skinnedMotionVectors { get; set; }
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out var w) ? w : 0f;
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
        /// <summary>
        /// Copies the shared mesh unchanged, whereas Unity's BakeMesh bakes the current skinned
        /// pose and blend shape weights into the mesh.
        /// </summary>
        public void BakeMesh(Mesh mesh) { if (mesh != null && sharedMesh != null) mesh.CopyFrom(sharedMesh); }
        internal override Bounds? LocalBounds() => sharedMesh?.bounds;
    }

    public class SpriteRenderer : Renderer
    {
        Sprite spriteValue;
        Vector2 sizeValue = Vector2.one;
        public Sprite sprite
        {
            get => spriteValue;
            set { spriteValue = value; if (value != null) sizeValue = value.bounds.size; }
        }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get => sizeValue; set => sizeValue = value; }
        public SpriteDrawMode drawMode { get; set; }
        public float adaptiveModeThreshold { get; set; } = 0.5f;
        internal override Bounds? LocalBounds()
        {
            if (spriteValue == null) return null;
            if (drawMode == SpriteDrawMode.Simple) return spriteValue.bounds;
            return new Bounds(Vector3.zero, new Vector3(sizeValue.x, sizeValue.y, 0f));
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, Math.Max(0, value));
        }
        [Obsolete] public int numPositions { get => positionCount; set => positionCount = value; }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
            points[index] = position;
        }
        public Vector3 GetPosition(int index) => index >= 0 && index < points.Length ? points[index] : Vector3.zero;
        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        }
        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, points.Length);
            Array.Copy(points, positions, n);
            return n;
        }
        [Obsolete] public void SetVertexCount(int count) => positionCount = count;
        [Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        [Obsolete] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        public AnimationCurve widthCurve { get; set; } = AnimationCurve.Linear(0f, 1f, 1f, 1f);
        public float widthMultiplier { get; set; } = 1f;
        public float startWidth
        {
            get => widthCurve.length > 0 ? widthCurve.keys[0].value * widthMultiplier : widthMultiplier;
            set => SetWidthKey(true, value);
        }
        public float endWidth
        {
            get => widthCurve.length > 0 ? widthCurve.keys[widthCurve.length - 1].value * widthMultiplier : widthMultiplier;
            set => SetWidthKey(false, value);
        }
        void SetWidthKey(bool start, float width)
        {
            float s = widthMultiplier != 0f ? width / widthMultiplier : width;
            float a = widthCurve.length > 0 ? widthCurve.keys[0].value * widthMultiplier : widthMultiplier;
            float b = widthCurve.length > 0 ? widthCurve.keys[widthCurve.length - 1].value * widthMultiplier : widthMultiplier;
            if (start) a = width; else b = width;
            float m = widthMultiplier != 0f ? widthMultiplier : 1f;
            widthCurve = AnimationCurve.Linear(0f, a / m, 1f, b / m);
        }

        public Gradient colorGradient { get; set; } = new Gradient();
        public Color startColor
        {
            get => colorGradient.Evaluate(0f);
            set => SetColorKey(true, value);
        }
        public Color endColor
        {
            get => colorGradient.Evaluate(1f);
            set => SetColorKey(false, value);
        }
        void SetColorKey(bool start, Color c)
        {
            Color a = start ? c : colorGradient.Evaluate(0f), b = start ? colorGradient.Evaluate(1f) : c;
            var g = new Gradient();
            g.SetKeys(new[] { new GradientColorKey(a, 0f), new GradientColorKey(b, 1f) }, new[] { new GradientAlphaKey(a.a, 0f), new GradientAlphaKey(b.a, 1f) });
            colorGradient = g;
        }

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        /// <summary>
        /// Does nothing in this stub, whereas Unity's Simplify removes points that lie within the
        /// tolerance of the line.
        /// </summary>
        public void Simplify(float tolerance) { }

        internal override Bounds? LocalBounds()
        {
            if (points.Length == 0) return null;
            var ps = useWorldSpace ? points.Select(p => transform.InverseTransformPoint(p)).ToArray() : points;
            var b = new Bounds(ps[0], Vector3.zero);
            foreach (var p in ps) b.Encapsulate(p);
            return b;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public float minVertexDistance { get; set; } = 0.1f;
        public bool autodestruct { get; set; }
        public float widthMultiplier { get; set; } = 1f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = AnimationCurve.Linear(0f, 1f, 1f, 1f);
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        /// <summary>
        /// Always zero here, and AddPosition below keeps nothing, so a trail never holds points in
        /// this stub, unlike Unity, which records positions as the object moves or as they are
        /// added.
        /// </summary>
        public int positionCount => 0;
        public void Clear() { }
        public void AddPosition(Vector3 position) { }
    }

    public class MeshFilter : Component
    {
        Mesh meshValue;
        public Mesh sharedMesh { get => meshValue; set => meshValue = value; }
        /// The filter's own copy of its mesh, made on first use as Unity does.
        public Mesh mesh
        {
            get
            {
                if (meshValue == null) meshValue = new Mesh { owner = this };
                else if (!ReferenceEquals(meshValue.owner, this)) { var m = new Mesh { owner = this }; m.CopyFrom(meshValue); m.name = meshValue.name + " Instance"; meshValue = m; }
                return meshValue;
            }
            set { meshValue = value; if (value != null) value.owner = this; }
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float offsetZ { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float tabSize { get; set; } = 4f;
        public bool richText { get; set; } = true;
        public TextAlignment alignment { get; set; }
        public Font font { get; set; }
    }
}
