// Stand-in for Unity's assets: AssetBundle, AssetBundleManifest, Resources and the asset types
// (Sprite, Texture2D, Material, Shader, AudioClip, TextAsset). A bundle file on disk is a placeholder
// written in the plain form that StandIn.Placeholder reads; no file, no bundle (null), as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5, RGB24 = 3 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() { }
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }
        public bool LoadImage(byte[] data) => data != null;
    }
    public class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { width = w; height = h; } }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; } = new Rect(0, 0, 64, 64);
        public Vector2 pivot { get; internal set; } = new Vector2(32, 32);
        public float pixelsPerUnit { get; internal set; } = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { name = texture?.name, texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source) { name = source.name; shader = source.shader; color = source.color; props = new Dictionary<string, object>(source.props); }
        internal Material() { }
        public void SetInt(string name, int value) => props[name] = value;
        public void SetFloat(string name, float value) => props[name] = value;
        public void SetColor(string name, Color value) => props[name] = value;
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public int GetInt(string name) => props.TryGetValue(name, out object v) ? (int)v : 0;
        public float GetFloat(string name) => props.TryGetValue(name, out object v) ? (float)v : 0;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) ? (Color)v : Color.white;
        public bool HasProperty(string name) => true;
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1;
        public bool LoadAudioData() => true;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString(bytes); }
        public string text { get; }
        public byte[] bytes { get; }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        public string[] GetAllDependencies(string assetBundleName) =>
            deps.TryGetValue(assetBundleName, out string[] d) ? d : new string[0];
        public string[] GetAllAssetBundles() => deps.Keys.ToArray();
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();
        internal List<Object> assets;
        string path;

        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (loaded.TryGetValue(full, out AssetBundle ab)) return ab;
            if (!File.Exists(full))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            ab = new AssetBundle { name = Path.GetFileName(path), path = full, assets = Placeholder.Read(full) };
            loaded[full] = ab;
            return ab;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var req = new AssetBundleCreateRequest();
            int frame = Player.FrameCount;
            req.ready = () => Player.FrameCount > frame;
            req.onDone = () => req.assetBundle = LoadFromFile(path);
            Player.Pending.Add(req);
            return req;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects) => loaded.Clear();
        public void Unload(bool unloadAllLoadedObjects) { if (path != null) loaded.Remove(path); }

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public Object LoadAsset(string name, Type type) => Placeholder.Pick(assets, name, type);
        public T[] LoadAllAssets<T>() where T : Object => assets.OfType<T>().ToArray();
        public Object[] LoadAllAssets() => assets.ToArray();
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object => assets.OfType<T>().ToArray();
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest { asset = LoadAsset<T>(name) };
        public string[] GetAllAssetNames() => assets.Select(a => a.name).ToArray();
    }

    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }
    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    /// <summary>Reads placeholders from the repository's Resources/ folder (beside StreamingAssets/).</summary>
    public static class Resources
    {
        static string Root => Path.Combine(Path.GetDirectoryName(Application.streamingAssetsPath), "Resources");
        static string FileOf(string path)
        {
            string p = Path.Combine(Root, path);
            return File.Exists(p) ? p : File.Exists(p + ".txt") ? p + ".txt" : null;
        }
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string f = FileOf(path);
            return f == null ? null : Placeholder.Pick(Placeholder.Read(f), Path.GetFileName(path), type);
        }
        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir)) return Directory.GetFiles(dir).OrderBy(f => f).SelectMany(Placeholder.Read).ToArray();
            string f = FileOf(path);
            return f == null ? new Object[0] : Placeholder.Read(f).ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path).OfType<T>().ToArray();
        public static void UnloadUnusedAssets() { }
    }
}
