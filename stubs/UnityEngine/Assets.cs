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
        /// <summary>
        /// Every texture reports 64 by 64 pixels here, whatever it was made from, whereas Unity
        /// reports the real size.
        /// </summary>
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
    }
    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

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
        /// <summary>
        /// Any name gives a new Shader in this stub, whereas Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        internal Material() { }
        /// <summary>
        /// This stub ignores the value, whereas Unity sets the shader property.
        /// </summary>
        public void SetInt(string name, int value) { }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        /// <summary>A binary asset (.bytes); here its text is the bytes read as UTF-8 up to their first NUL (a logged dll stays short).</summary>
        internal TextAsset(byte[] bytes) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString(bytes.TakeWhile(b => b != 0).ToArray()); }
        public string text { get; }
        public byte[] bytes { get; }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        public string[] GetAllDependencies(string assetBundleName) =>
            deps.TryGetValue(assetBundleName, out string[] d) ? d : new string[0];
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();
        internal List<Object> assets;
        string path;

        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            // Loading a path that is already loaded returns the same bundle here, whereas Unity
            // logs an error and returns null.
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
            // The request finishes in the first frame after the call, whereas in Unity it finishes
            // when the load ends.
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
        /// <summary>
        /// The name is ignored, so every asset of type T in the bundle comes back, whereas Unity
        /// returns only the named asset and its sub-assets.
        /// </summary>
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object => assets.OfType<T>().ToArray();
    }

    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }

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
    }
}
