// Stand-in for the Unity engine's rendering types (renderers, materials, shaders, textures, sprites,
// cameras, meshes). They hold their values and draw nothing; missing art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }

        public TextureFormat format { get; private set; }

        public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = Color.white; return t; } }

        public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = Color.black; return t; } }

        /// <summary>
        /// Coordinates are always clamped to the edge, whatever wrapMode holds, while Unity repeats
        /// them under Repeat; on a 4x4 texture GetPixel(7, -2) reads pixel (3, 0).
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }

        public Color32[] GetPixels32() { return Array.ConvertAll(pixels, c => (Color32)c); }

        public void SetPixels32(Color32[] colors) { SetPixels(Array.ConvertAll(colors, c => (Color)c)); }

        /// <summary>
        /// Does nothing, so GetPixel sees writes at once; Unity needs Apply to upload them to the
        /// GPU.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps) { }

        public bool Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
            return true;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// No image is decoded, unlike Unity: any non-empty data returns true and only makes the
        /// texture at least 2x2 with every pixel cleared, so 1x1 becomes 2x2.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            Resize(Math.Max(width, 2), Math.Max(height, 2));
            return true;
        }

        /// <summary>
        /// Returns an empty array, not PNG bytes; EncodeToJPG does the same.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }

        public byte[] EncodeToJPG() { return new byte[0]; }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
        public Vector4 border { get; private set; }
        public Texture2D associatedAlphaSplitTexture { get { return null; } }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>
        /// Returns a new shader for any name, where Unity returns null if no shader has it.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            int id;
            lock (ids)
                if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
            return id;
        }

        public static void SetGlobalFloat(string name, float value) { }

        public static void SetGlobalColor(string name, Color value) { }

        public static void SetGlobalTexture(int nameID, Texture value) { }

        public static void EnableKeyword(string keyword) { }

        public static void DisableKeyword(string keyword) { }
    }

    // Property values kept by name or by id, shared by Material and MaterialPropertyBlock.
    public class PropertyValues
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();

        internal T Get<T>(int id) { object v; return values.TryGetValue(id, out v) && v is T ? (T)v : default(T); }

        internal void Set(int id, object value) { values[id] = value; }

        internal bool Has(int id) { return values.ContainsKey(id); }

        internal void CopyFrom(PropertyValues other) { foreach (var kv in other.values) values[kv.Key] = kv.Value; }

        internal void Clear() { values.Clear(); }
    }

    public class Material : Object
    {
        private readonly PropertyValues values = new PropertyValues();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; }

        /// <summary>
        /// Keywords are not copied, unlike Unity's copy constructor, so IsKeywordEnabled is false
        /// on the copy.
        /// </summary>
        public Material(Material source)
        {
            shader = source.shader;
            values.CopyFrom(source.values);
            name = source.name;
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        /// <summary>
        /// True only for properties set or copied here; Unity also answers for the shader's
        /// declared properties, and unset getters here give zero, null or clear black, not shader
        /// defaults.
        /// </summary>
        public bool HasProperty(string name) { return values.Has(Shader.PropertyToID(name)); }
        public bool HasProperty(int id) { return values.Has(id); }
        public float GetFloat(string name) { return values.Get<float>(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { return values.Get<float>(id); }
        public void SetFloat(string name, float value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetFloat(int id, float value) { values.Set(id, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int id, int value) { SetFloat(id, value); }
        public Color GetColor(string name) { return values.Get<Color>(Shader.PropertyToID(name)); }
        public Color GetColor(int id) { return values.Get<Color>(id); }
        public void SetColor(string name, Color value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetColor(int id, Color value) { values.Set(id, value); }
        public Vector4 GetVector(string name) { return values.Get<Vector4>(Shader.PropertyToID(name)); }
        public void SetVector(string name, Vector4 value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetVector(int id, Vector4 value) { values.Set(id, value); }
        public Texture GetTexture(string name) { return values.Get<Texture>(Shader.PropertyToID(name)); }
        public Texture GetTexture(int id) { return values.Get<Texture>(id); }
        public void SetTexture(string name, Texture value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetTexture(int id, Texture value) { values.Set(id, value); }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
        public void CopyPropertiesFromMaterial(Material mat) { values.CopyFrom(mat.values); }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly PropertyValues values = new PropertyValues();

        /// <summary>
        /// Always false, even after Clear; Unity gives true for an empty block.
        /// </summary>
        public bool isEmpty { get { return false; } }
        public void Clear() { values.Clear(); }
        public void SetFloat(string name, float value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetFloat(int id, float value) { values.Set(id, value); }
        public float GetFloat(string name) { return values.Get<float>(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { return values.Get<float>(id); }
        public void SetColor(string name, Color value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetColor(int id, Color value) { values.Set(id, value); }
        public Color GetColor(string name) { return values.Get<Color>(Shader.PropertyToID(name)); }
        public void SetVector(string name, Vector4 value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetVector(int id, Vector4 value) { values.Set(id, value); }
        public void SetMatrix(int id, Matrix4x4 value) { values.Set(id, value); }
        public void SetTexture(string name, Texture value) { values.Set(Shader.PropertyToID(name), value); }
        public void SetTexture(int id, Texture value) { values.Set(id, value); }
    }

    public class Renderer : Component
    {
        private Material[] mats = { new Material((Shader)null) };
        private readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>
        /// The same object as sharedMaterial; Unity makes and keeps a per-renderer copy when
        /// material is first read.
        /// </summary>
        public Material material
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }

        public Material sharedMaterial { get { return material; } set { material = value; } }

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }

        public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }

        /// <summary>
        /// Neither method stores or fills values, unlike Unity, where GetPropertyBlock reads back
        /// what SetPropertyBlock set.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock dest) { }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
        /// <summary>
        /// Leaves bounds unchanged; Unity recomputes them from the vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera current { get { return main; } }

        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } set { } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public RenderTexture targetTexture { get; set; }

        private float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        /// <summary>
        /// Every camera is treated as orthographic, scaled by orthographicSize whatever
        /// orthographic, fieldOfView or rect hold; with size 5 on a 1080-pixel-high screen one
        /// pixel spans 10/1080 units and the camera's position maps to the screen centre.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
            return transform.TransformPoint(local);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z)); }

        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

        public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), transform.forward); }

        public Ray ViewportPointToRay(Vector3 position) { return ScreenPointToRay(ViewportToScreenPoint(position)); }

        public void Render() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public bool Create() { return true; }

        public void Release() { }
    }
}
