// Stand-in for Unity's built-in components that the game uses: Camera (orthographic mapping between
// screen and world), renderers, colliders with Physics raycasts against their boxes, audio, canvas,
// particles. Nothing is drawn or heard; the state the game sets and reads is kept, and `screen` shows a
// line's points and a playing sound (as unheard while no enabled AudioListener is active).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // The enabled cameras in the scene, so that main (asked each frame, e.g. by health bars) need not walk the scene.
        static readonly List<Camera> enabledCameras = new List<Camera>();
        void OnEnable() => enabledCameras.Add(this);
        void OnDisable() => enabledCameras.Remove(this);
        /// <summary>
        /// Main is the first enabled camera tagged MainCamera or, in this stub only, named
        /// MainCamera; Unity matches the tag alone.
        /// </summary>
        public static Camera main => enabledCameras.FirstOrDefault(c => c.tag == "MainCamera" || c.name == "MainCamera");

        /// <summary>
        /// This stub treats every camera as orthographic, unrotated and full-screen, with its view
        /// along +z, while Unity's mapping uses the camera's projection, rotation and viewport
        /// rect.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        Material mat;
        public Material material { get => mat ?? (mat = new Material { name = "Default" }); set => mat = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.one);
    }

    public enum SpriteDrawMode { Simple, Sliced, Tiled }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteDrawMode drawMode;
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Only the lossy scale and sprite size are used, so rotation and the sprite's pivot offset
        /// are ignored; Unity's bounds are the world box of the drawn sprite.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, sprite != null ? sprite.bounds.size : (Vector3)size));
        protected internal override string ScreenText() => sprite != null ? "sprite:" + sprite.name : null;
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
        public int frontSortingOrder;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                var b = new Bounds(vertices[0], Vector3.zero);
                foreach (Vector3 v in vertices) b.Encapsulate(v);
                return b;
            }
        }
    }
    public class MeshFilter : Component { public Mesh mesh = new Mesh(); }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        protected internal override string ScreenText() => points.Length == 0 ? null : "points:" + string.Join(" ",
            points.Select(p => string.Join(",", new[] { p.x, p.y, p.z }.Select(f => f.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)))));
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        /// <summary>
        /// The system stays playing until Stop is called and stopAction is never applied, unlike
        /// Unity, where a non-looping system finishes on its own.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        MainModule mainModule = new MainModule { duration = 1, startLifetimeMultiplier = 1 };
        public MainModule main => mainModule;
        public class MainModule
        {
            public float duration { get; set; }
            public float startLifetimeMultiplier { get; set; }
            public ParticleSystemStopAction stopAction { get; set; }
        }
    }

    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    // ---------- physics ----------
    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal virtual bool HitBy(Ray ray, out float distance)
        {
            Bounds b = bounds;
            // the game's rays run along z over an x/y map: a hit is the point inside the box's x/y extent
            Vector3 p = ray.direction.z != 0 ? ray.GetPoint((b.center.z - ray.origin.z) / ray.direction.z) : ray.origin;
            // The distance runs to the plane of the box centre, not to the face the ray enters as
            // in Unity.
            distance = Vector3.Distance(ray.origin, p);
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }
    public class CharacterController : Collider { }
    /// <summary>
    /// Collider2D derives from Collider here, so Physics raycasts hit 2D boxes; in Unity the 3D and
    /// 2D physics are apart.
    /// </summary>
    public class Collider2D : Collider { public Vector2 offset; }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.Scale(transform.lossyScale, new Vector3(size.x, size.y, 1)));
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity);
        /// <summary>
        /// A mask of -1 also takes the Ignore Raycast layer, which Unity's default mask leaves out.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, -1);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.HitBy(ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            // Hits are sorted nearest first; Unity's RaycastAll gives them in no set order.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -1);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
    }

    // ---------- audio ----------
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1, time;
        public int priority = 128;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; Debug.Log("[audio] play " + clip?.name); }
        public void Stop() { isPlaying = false; }
        void Update()
        {
            if (!isPlaying || clip == null) return;
            time += Time.deltaTime * pitch;
            if (time >= clip.length) { if (loop) time %= clip.length; else { isPlaying = false; time = 0; } }
        }
        /// <summary>Unity hears a source only through an enabled AudioListener on an active object.</summary>
        protected internal override string ScreenText() =>
            !isPlaying ? null : (FindObjectsOfType<AudioListener>().Any(l => l.enabled) ? "playing:" : "unheard:") + clip?.name;
    }

    public class AudioListener : Behaviour { }

    // ---------- canvas ----------
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }
}
