// Stand-in for part of the Unity engine: no physics world (no forces, no collisions). Colliders
// are plain components with bounds worked out from their transform; Physics.Raycast tests a ray
// against the bounds of the enabled colliders of active objects on the layers asked for, and each
// frame a trigger whose bounds start or stop overlapping a collider with a rigidbody gets
// OnTriggerEnter / OnTriggerExit. Also Ray, RaycastHit, Bounds and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_origin;
        Vector3 m_direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_origin = origin;
            m_direction = direction.normalized;
        }

        public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
        public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_origin + m_direction * distance; }
        public override string ToString() { return "Origin: " + m_origin + ", Dir: " + m_direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct Bounds
    {
        Vector3 m_center;
        Vector3 m_extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_center = center;
            m_extents = size * 0.5f;
        }

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
        public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
        public Vector3 min { get { return m_center - m_extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return m_center + m_extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_extents = (max - min) * 0.5f;
            m_center = min + m_extents;
        }

        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        public bool Intersects(Bounds b)
        {
            Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
            return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
        }

        public override string ToString() { return "Center: " + m_center + ", Extents: " + m_extents; }
    }

    public struct LayerMask
    {
        // The layers of the game's project: Unity's built-in ones and the GUI layer.
        static readonly string[] s_names = new string[32];

        static LayerMask()
        {
            s_names[0] = "Default";
            s_names[1] = "TransparentFX";
            s_names[2] = "Ignore Raycast";
            s_names[4] = "Water";
            s_names[5] = "UI";
            s_names[8] = "GUI";
        }

        int m_mask;

        public int value { get { return m_mask; } set { m_mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_mask; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_mask = intVal }; }

        // -1 for a name that is not a layer.
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            return Array.IndexOf(s_names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? s_names[layer] ?? string.Empty : string.Empty;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int IgnoreRaycastLayer = 4;
        public const int AllLayers = -1;

        /// <summary>
        /// The gravity value is only stored here: nothing in this stub reads it, whereas Unity
        /// applies it to every rigidbody that uses gravity.
        /// </summary>
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        // The pairs (a collider with a rigidbody, another collider, one of them a trigger) whose
        // bounds overlapped at the last pass.
        static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        internal static void ResetTriggers() { s_touching.Clear(); }

        // After the frame's Update, as the physics step does: OnTriggerEnter / OnTriggerExit go
        // to the behaviours of both objects when a trigger's bounds start / stop overlapping
        // another enabled collider's. As in Unity, one of the two moves with a rigidbody (on its
        // object or a parent), and the colliders of one rigidbody do not touch each other.
        internal static void SendTriggerMessages()
        {
            List<Collider> all = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Collider c in go.GetComponents<Collider>())
                        if (c.enabled)
                        {
                            all.Add(c);
                            bodies.Add(BodyOf(c));
                        }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (bodies[i] == null) continue;
                Collider a = all[i];
                for (int j = 0; j < all.Count; j++)
                {
                    Collider b = all[j];
                    if (j == i || (!a.isTrigger && !b.isTrigger) || bodies[j] == bodies[i]) continue;
                    if (now.Contains((b, a)) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!s_touching.Contains((a, b)) && !s_touching.Contains((b, a))) Tell(a, b, "OnTriggerEnter");
                }
            }
            foreach ((Collider a, Collider b) in s_touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && a.gameObject != null && b.gameObject != null && a.enabled && b.enabled)
                    Tell(a, b, "OnTriggerExit");
            s_touching.Clear();
            s_touching.UnionWith(now);
        }

        static Rigidbody BodyOf(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.GetComponent<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            if (a.gameObject != null) a.gameObject.SendMessage(message, b);
            if (b.gameObject != null) b.gameObject.SendMessage(message, a);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

        // The nearest hit within the distance on an enabled collider of an active object whose
        // layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            bool hit = false;
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    RaycastHit h;
                    // Unlike Unity, which tests the collider's real shape and skips colliders
                    // whose shape contains the ray origin, this stub tests only the axis-aligned
                    // bounds box, so an origin inside a box gives a hit at distance 0.
                    if (c.Raycast(ray, out h, distance) && (!hit || h.distance < hitInfo.distance))
                    {
                        hitInfo = h;
                        hit = true;
                    }
                }
            }
            return hit;
        }

        /// <summary>
        /// In this stub every RaycastAll overload returns an empty array, whereas Unity returns one
        /// hit for each collider the ray crosses.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return new RaycastHit[0]; }

        /// <summary>
        /// Both Linecast overloads always return false in this stub, whereas Unity reports whether
        /// any collider lies on the segment from start to end.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end) { return false; }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }

        /// <summary>
        /// Both OverlapSphere overloads always return an empty array in this stub, whereas Unity
        /// returns the colliders touching the sphere.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }

        /// <summary>
        /// Both IgnoreCollision overloads do nothing in this stub, whereas Unity stops collisions
        /// between the two colliders; trigger messages here still pass between them.
        /// </summary>
        public static void IgnoreCollision(Collider a, Collider b) { }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
    }

    // Colliders: plain components (state kept in serialized fields so Instantiate copies it).
    public class Collider : Component
    {
        [SerializeField] bool m_enabled = true;
        [SerializeField] bool m_isTrigger;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        public bool isTrigger { get { return m_isTrigger; } set { m_isTrigger = value; } }

        // World-space box around the collider (axis-aligned).
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // The ray against the collider's bounds (slab test), within the distance.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            if (!m_enabled) return false;
            Bounds b = bounds;
            Vector3 lo = b.min, hi = b.max, o = ray.origin, d = ray.direction;
            float near = 0f, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            if (near > distance) return false;
            // The normal is left at its default zero vector in this stub, whereas Unity gives the
            // surface normal at the hit point.
            hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
            return true;
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            Vector3 lo = b.min, hi = b.max;
            return new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
        }

        // Axis-aligned world box of a local box, through the transform.
        internal Bounds LocalBoxToWorld(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                b.Encapsulate(t.TransformPoint(center + corner));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_center;
        [SerializeField] Vector3 m_size = Vector3.one;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_size; } set { m_size = value; } }

        public override Bounds bounds { get { return LocalBoxToWorld(m_center, m_size); } }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_center;
        [SerializeField] float m_radius = 0.5f;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public float radius { get { return m_radius; } set { m_radius = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = m_radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.TransformPoint(m_center), new Vector3(2 * r, 2 * r, 2 * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_center;
        [SerializeField] float m_radius = 0.5f;
        [SerializeField] float m_height = 2f;
        [SerializeField] int m_direction = 1;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public float radius { get { return m_radius; } set { m_radius = value; } }
        public float height { get { return m_height; } set { m_height = value; } }
        public int direction { get { return m_direction; } set { m_direction = value; } }

        public override Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(2 * m_radius, 2 * m_radius, 2 * m_radius);
                size[m_direction] = Mathf.Max(m_height, 2 * m_radius);
                return LocalBoxToWorld(m_center, size);
            }
        }
    }

    /// <summary>
    /// The mesh and the convex flag are ignored in this stub: the bounds come from the base class,
    /// a zero-size box at the transform position, whereas Unity's bounds enclose the mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
        [SerializeField] Mesh m_sharedMesh;
        [SerializeField] bool m_convex;

        public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; } }
        public bool convex { get { return m_convex; } set { m_convex = value; } }
    }

    /// <summary>
    /// Kinematic, gravity and velocity are only stored in this stub: the object is never moved,
    /// whereas Unity moves a non-kinematic rigidbody by its velocity and gravity every physics
    /// step.
    /// </summary>
    public class Rigidbody : Component
    {
        [SerializeField] bool m_isKinematic;
        [SerializeField] bool m_useGravity = true;

        public bool isKinematic { get { return m_isKinematic; } set { m_isKinematic = value; } }
        public bool useGravity { get { return m_useGravity; } set { m_useGravity = value; } }
        public Vector3 velocity { get; set; }
    }
}
