// Stand-in for part of the Unity engine: cameras, renderers, materials, shaders, meshes,
// textures, render settings and gizmos as plain objects that draw nothing. Component state is
// kept in serialized fields so that Object.Instantiate copies it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's rendering types as plain data holders. Material keeps its properties in
    /// dictionaries. MeshFilter.mesh and Renderer.material make a private copy on first read, then
    /// keep returning that copy. Camera converts points from world to viewport to screen using its
    /// transform and pixelRect.
    /// </summary>
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Shadowmap = 3,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Shader : Object
    {
        // No shader library here: every name gives a shader of that name.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            return new Shader { name = name };
        }

        /// <summary>
        /// Always true here, whereas Unity reports whether the shader can run on the current
        /// graphics hardware.
        /// </summary>
        public bool isSupported { get { return true; } }

        public static int PropertyToID(string name) { return name == null ? 0 : name.GetHashCode(); }
    }

    public class Material : Object
    {
        [SerializeField] Shader m_shader;
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            m_shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            if ((object)source == null) throw new ArgumentNullException("source");
            m_shader = source.m_shader;
            name = source.name;
            foreach (KeyValuePair<string, Texture> kv in source.m_textures) m_textures[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Color> kv in source.m_colors) m_colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in source.m_floats) m_floats[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.m_offsets) m_offsets[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.m_scales) m_scales[kv.Key] = kv.Value;
        }

        public Material(string contents) : this(Shader.Find(contents)) { }

        internal Material() : this((Shader)null) { }

        public Shader shader { get { return m_shader; } set { m_shader = value; } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public int renderQueue { get; set; } = 2000;

        /// <summary>
        /// Unlike Unity, which asks the shader, this is true only for texture, color or float
        /// properties already set on this material, and never for an offset or scale alone.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return m_textures.ContainsKey(propertyName) || m_colors.ContainsKey(propertyName) || m_floats.ContainsKey(propertyName);
        }

        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetFloat(string propertyName, float value) { m_floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            float f;
            return m_floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { m_scales[propertyName] = scale; }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return m_scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            Material copy = new Material(mat);
            m_textures.Clear(); m_colors.Clear(); m_floats.Clear(); m_offsets.Clear(); m_scales.Clear();
            foreach (KeyValuePair<string, Texture> kv in copy.m_textures) m_textures[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Color> kv in copy.m_colors) m_colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in copy.m_floats) m_floats[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in copy.m_offsets) m_offsets[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in copy.m_scales) m_scales[kv.Key] = kv.Value;
        }
    }

    public class Texture : Object
    {
        [SerializeField] int m_width;
        [SerializeField] int m_height;

        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public TextureFormat format { get; private set; } = TextureFormat.ARGB32;

        /// <summary>
        /// Empty here; in Unity, Apply uploads pixel changes to the graphics card, and there is
        /// nothing to upload in this stub.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps) { }

        // No image decoding: the bytes are taken and the size stays as it is.
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class RenderTexture : Texture
    {
        bool m_created;

        internal RenderTexture() : this(256, 256, 24) { }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool isPowerOfTwo { get; set; }
        public bool useMipMap { get; set; }

        public static RenderTexture active { get; set; }

        /// <summary>
        /// No memory is allocated here, so Create always succeeds, whereas in Unity it can fail.
        /// </summary>
        public bool Create() { m_created = true; return true; }
        public void Release() { m_created = false; }
        public bool IsCreated() { return m_created; }
    }

    public class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector3[] m_normals = new Vector3[0];
        Vector2[] m_uv = new Vector2[0];
        Vector2[] m_uv2 = new Vector2[0];
        Color[] m_colors = new Color[0];
        int[] m_triangles = new int[0];

        public Mesh() { name = ""; }

        // Like Unity, the arrays are copied in and out.
        public Vector3[] vertices { get { return Copy(m_vertices); } set { m_vertices = Copy(value); } }
        public Vector3[] normals { get { return Copy(m_normals); } set { m_normals = Copy(value); } }
        public Vector2[] uv { get { return Copy(m_uv); } set { m_uv = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(m_uv2); } set { m_uv2 = Copy(value); } }
        public Color[] colors { get { return Copy(m_colors); } set { m_colors = Copy(value); } }
        /// <summary>
        /// Unlike Unity, which checks triangle indices against the vertex count and recalculates
        /// bounds when triangles are set, this setter takes any indices and leaves bounds unchanged
        /// until RecalculateBounds is called.
        /// </summary>
        public int[] triangles { get { return Copy(m_triangles); } set { m_triangles = Copy(value); } }
        public int vertexCount { get { return m_vertices.Length; } }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_vertices = new Vector3[0];
            m_normals = new Vector3[0];
            m_uv = new Vector2[0];
            m_uv2 = new Vector2[0];
            m_colors = new Color[0];
            m_triangles = new int[0];
            bounds = default;
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0) { bounds = default; return; }
            Bounds b = new Bounds(m_vertices[0], Vector3.zero);
            foreach (Vector3 v in m_vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_vertices.Length];
            for (int i = 0; i + 2 < m_triangles.Length; i += 3)
            {
                int a = m_triangles[i], b = m_triangles[i + 1], c = m_triangles[i + 2];
                if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                Vector3 f = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_normals = n;
        }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_sharedMesh;
        bool m_ownsMesh;

        public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; m_ownsMesh = false; } }

        // As Unity: reading mesh gives this filter its own mesh (a new one, or a copy of the shared one).
        public Mesh mesh
        {
            get
            {
                if ((object)m_sharedMesh == null || m_sharedMesh.m_destroyed) { m_sharedMesh = new Mesh(); m_ownsMesh = true; }
                else if (!m_ownsMesh)
                {
                    Mesh copy = new Mesh { name = m_sharedMesh.name + " Instance" };
                    copy.vertices = m_sharedMesh.vertices;
                    copy.normals = m_sharedMesh.normals;
                    copy.uv = m_sharedMesh.uv;
                    copy.uv2 = m_sharedMesh.uv2;
                    copy.colors = m_sharedMesh.colors;
                    copy.triangles = m_sharedMesh.triangles;
                    copy.bounds = m_sharedMesh.bounds;
                    m_sharedMesh = copy;
                    m_ownsMesh = true;
                }
                return m_sharedMesh;
            }
            set { m_sharedMesh = value; m_ownsMesh = true; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_enabled = true;
        [SerializeField] Material m_sharedMaterial;
        [SerializeField] bool m_castShadows = true;
        [SerializeField] bool m_receiveShadows = true;
        bool m_ownsMaterial;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        public bool castShadows { get { return m_castShadows; } set { m_castShadows = value; } }

        public bool receiveShadows { get { return m_receiveShadows; } set { m_receiveShadows = value; } }

        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; m_ownsMaterial = false; }
        }

        // As Unity: reading material gives this renderer its own copy of the shared material
        // (a default material when it has none).
        public Material material
        {
            get
            {
                if ((object)m_sharedMaterial == null || m_sharedMaterial.m_destroyed)
                {
                    m_sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse (Instance)" };
                    m_ownsMaterial = true;
                }
                else if (!m_ownsMaterial)
                {
                    m_sharedMaterial = new Material(m_sharedMaterial) { name = m_sharedMaterial.name + " (Instance)" };
                    m_ownsMaterial = true;
                }
                return m_sharedMaterial;
            }
            set { m_sharedMaterial = value; m_ownsMaterial = true; }
        }

        /// <summary>
        /// Only one material is held here, so this returns at most one and keeps only the first
        /// element of an assigned array, unlike Unity's one material per submesh.
        /// </summary>
        public Material[] sharedMaterials
        {
            get { return (object)m_sharedMaterial == null ? new Material[0] : new[] { m_sharedMaterial }; }
            set { sharedMaterial = value == null || value.Length == 0 ? null : value[0]; }
        }

        public Material[] materials
        {
            get { return (object)m_sharedMaterial == null ? new Material[0] : new[] { material }; }
            set { material = value == null || value.Length == 0 ? null : value[0]; }
        }

        // Nothing is drawn, so no renderer is ever seen by a camera.
        public bool isVisible { get { return false; } }

        /// <summary>
        /// A zero-size box at the object's position stands in for Unity's world bounds of what is
        /// drawn; MeshRenderer overrides it using the mesh bounds.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                if (f == null || (object)f.sharedMesh == null) return base.bounds;
                Bounds local = f.sharedMesh.bounds;
                Bounds b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
                Vector3 e = local.extents;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] Mesh m_sharedMesh;
        public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; } }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_positions = new Vector3[2];
        [SerializeField] bool m_useWorldSpace = true;

        public bool useWorldSpace { get { return m_useWorldSpace; } set { m_useWorldSpace = value; } }

        public int positionCount { get { return m_positions.Length; } set { SetVertexCount(value); } }

        public void SetVertexCount(int count)
        {
            if (count < 0) count = 0;
            Array.Resize(ref m_positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return m_positions[index]; }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    // A camera that renders nothing but maps points between the world, the viewport and the
    // 1280x720 screen as Unity does (perspective or orthographic, looking along its forward axis).
    public class Camera : Behaviour
    {
        [SerializeField] float m_fieldOfView = 60f;
        [SerializeField] float m_nearClipPlane = 0.3f;
        [SerializeField] float m_farClipPlane = 1000f;
        [SerializeField] bool m_orthographic;
        [SerializeField] float m_orthographicSize = 5f;
        [SerializeField] float m_depth;
        [SerializeField] int m_cullingMask = -1;
        [SerializeField] Color m_backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
        [SerializeField] CameraClearFlags m_clearFlags = CameraClearFlags.Skybox;
        [SerializeField] Rect m_rect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] RenderTexture m_targetTexture;

        public float fieldOfView { get { return m_fieldOfView; } set { m_fieldOfView = value; } }
        public float nearClipPlane { get { return m_nearClipPlane; } set { m_nearClipPlane = value; } }
        public float farClipPlane { get { return m_farClipPlane; } set { m_farClipPlane = value; } }
        public bool orthographic { get { return m_orthographic; } set { m_orthographic = value; } }
        public bool isOrthoGraphic { get { return m_orthographic; } set { m_orthographic = value; } }
        public float orthographicSize { get { return m_orthographicSize; } set { m_orthographicSize = value; } }
        public float depth { get { return m_depth; } set { m_depth = value; } }
        public int cullingMask { get { return m_cullingMask; } set { m_cullingMask = value; } }
        public Color backgroundColor { get { return m_backgroundColor; } set { m_backgroundColor = value; } }
        public CameraClearFlags clearFlags { get { return m_clearFlags; } set { m_clearFlags = value; } }
        public Rect rect { get { return m_rect; } set { m_rect = value; } }
        public RenderTexture targetTexture { get { return m_targetTexture; } set { m_targetTexture = value; } }

        float TargetWidth { get { return (object)m_targetTexture != null ? m_targetTexture.width : Screen.width; } }
        float TargetHeight { get { return (object)m_targetTexture != null ? m_targetTexture.height : Screen.height; } }

        public Rect pixelRect
        {
            get { return new Rect(m_rect.x * TargetWidth, m_rect.y * TargetHeight, m_rect.width * TargetWidth, m_rect.height * TargetHeight); }
        }

        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { float h = pixelHeight; return h == 0f ? 1f : pixelWidth / h; } }

        // The first enabled camera on an active object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Always null here; in Unity it is the camera rendering during render callbacks, which
        /// never run in this stub.
        /// </summary>
        public static Camera current { get { return null; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) list.Add(c);
                }
                return list.ToArray();
            }
        }

        // Half the view's height at a distance (in front of the camera) along its forward axis.
        float HalfHeight(float distance)
        {
            return m_orthographic ? m_orthographicSize : (float)Math.Tan(m_fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfH = HalfHeight(local.z);
            float halfW = halfH * aspect;
            return new Vector3((local.x / halfW + 1f) * 0.5f, (local.y / halfH + 1f) * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfH = HalfHeight(position.z);
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
            return t.position + t.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // A ray from the near plane through the point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Transform t = transform;
            Vector3 onNear = ViewportToWorldPoint(new Vector3(position.x, position.y, m_nearClipPlane));
            Vector3 dir = m_orthographic ? t.rotation * Vector3.forward : onNear - t.position;
            return new Ray(onNear, dir);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        /// <summary>
        /// Draws nothing, whereas Unity renders the camera's view on demand.
        /// </summary>
        public void Render() { }
    }

    public partial class GameObject
    {
        // A primitive as Unity makes it: a MeshFilter with a mesh named by the kind, a
        // MeshRenderer and the matching collider.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            // Unlike Unity's built-in primitives, this mesh has no vertices or triangles, so its
            // bounds stay zero-size until data is assigned.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<MeshCollider>(); break;
            }
            return go;
        }

        // Unity's shortcut properties: the first component of that kind, or null.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }

    public partial class Component
    {
        // Unity's shortcut properties: the first component of that kind on the same object, or null.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }
}
