// Stand-in for Unity's built-in components that the game uses: Camera (orthographic mapping between
// screen and world), renderers, colliders with Physics raycasts against their boxes, audio, canvas,
// particles. Nothing is drawn or heard; the state the game sets and reads is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public float fieldOfView = 60;
        public float depth;
        public int cullingMask = -1;
        public float nearClipPlane = 0.3f, farClipPlane = 1000;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public RenderTexture targetTexture;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" || c.name == "MainCamera");
        public float aspect => (float)Screen.width / Screen.height;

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
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        Material mat;
        public Material material { get => mat ?? (mat = new Material { name = "Default" }); set => mat = value; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.one);
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public SpriteDrawMode drawMode;
        public Vector2 size = Vector2.one;
        public SpriteMaskInteraction maskInteraction;
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, sprite != null ? sprite.bounds.size : (Vector3)size));
        protected internal override string ScreenText() => sprite != null ? "sprite:" + sprite.name : null;
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
        public float alphaCutoff = 0.2f;
        public bool isCustomRangeActive;
        public int frontSortingOrder, backSortingOrder;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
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
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }
    public class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh { get => mesh; set => mesh = value; } }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth = 1, endWidth = 1, widthMultiplier = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public bool loop, useWorldSpace = true;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public int numCapVertices, numCornerVertices;
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] p) { points = (Vector3[])p.Clone(); }
        public int GetPositions(Vector3[] p) { Array.Copy(points, p, Math.Min(p.Length, points.Length)); return points.Length; }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Renderer { public float time; public void Clear() { } }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Clear() { }
        public void Simulate(float t) { }
        MainModule mainModule = new MainModule { duration = 1, startLifetimeMultiplier = 1 };
        public MainModule main => mainModule;
        public class MainModule
        {
            public float duration { get; set; }
            public bool loop { get; set; }
            public float simulationSpeed { get; set; } = 1;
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
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
        public static void DrawSphere(Vector3 c, float r) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void Play(string state) => Play(state, 0, 0);
        public void Play(string state, int layer) => Play(state, layer, 0);
        public void Play(string state, int layer, float normalizedTime) => parameters["state"] = state;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool v) => parameters[name] = v;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetFloat(string name, float v) => parameters[name] = v;
        public void SetInteger(string name, int v) => parameters[name] = v;
    }

    // ---------- physics ----------
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal virtual bool HitBy(Ray ray, out float distance)
        {
            Bounds b = bounds;
            // the game's rays run along z over an x/y map: a hit is the point inside the box's x/y extent
            Vector3 p = ray.direction.z != 0 ? ray.GetPoint((b.center.z - ray.origin.z) / ray.direction.z) : ray.origin;
            distance = Vector3.Distance(ray.origin, p);
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }
    public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
    public class MeshCollider : Collider { public Mesh sharedMesh; }
    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        public bool isGrounded => true;
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
        public bool SimpleMove(Vector3 speed) { transform.position += speed * Time.deltaTime; return true; }
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public class Collider2D : Collider { public Vector2 offset; }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.Scale(transform.lossyScale, new Vector3(size.x, size.y, 1)));
    }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class PolygonCollider2D : Collider2D { }
    public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic, useGravity = true; }
    public class Rigidbody2D : Component { public Vector2 velocity; public bool isKinematic; public float gravityScale = 1; }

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
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, -1);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.HitBy(ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, -1);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -1);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(new Ray(origin, direction), out hit, maxDistance, -1);
    }

    public struct LayerMask
    {
        public int value;
        public static int GetMask(params string[] names) => -1;
        public static int NameToLayer(string name) => 0;
        public static implicit operator int(LayerMask m) => m.value;
    }

    // ---------- audio ----------
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1, pitch = 1, time;
        public int priority = 128;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; Debug.Log("[audio] play " + clip?.name); }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c) => Debug.Log("[audio] one shot " + c?.name);
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) => Debug.Log("[audio] one shot " + c?.name);
        void Update()
        {
            if (!isPlaying || clip == null) return;
            time += Time.deltaTime * pitch;
            if (time >= clip.length) { if (loop) time %= clip.length; else { isPlaying = false; time = 0; } }
        }
        protected internal override string ScreenText() => isPlaying ? "playing:" + clip?.name : null;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }

    // ---------- canvas ----------
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public float planeDistance = 100;
        public float scaleFactor = 1;
        public Canvas rootCanvas => GetComponentInParent<Canvas>();
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    public class CanvasRenderer : Component { public void SetAlpha(float a) { } public float GetAlpha() => 1; }
}
