// Part of the engine stand-in: reads an asset placeholder, the plainest form of what an asset bundle
// (or a Resources file) holds. One asset per header line, then its lines:
//   prefab <Name>            then one line per object: [!]<path>: <Component>[(<member>=<value>; ...)], ...
//                            ('!' = inactive; the first line is the root; paths are relative to the bundle root;
//                            a member that holds an object or component takes a path in the prefab, "." = the root;
//                            an event (a Button's onClick) takes "<path> <Method>", a call of that public method of a
//                            component there, as a scene's persistent call;
//                            a sprite member takes "<name>" or "<name> <width>x<height>" in pixels)
//   sprites <atlas>          then one sprite name per line
//   sprite|texture|clip|video|material <name> [length=<seconds>]
//   text <name>              the rest of the file is its text
//   bytes <name> <file>      a TextAsset whose bytes are those of that file under StreamingAssets/ (a built one)
//   manifest                 then "<bundle>: <dependency>, ..." per line
// Lines starting with '#' are comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Placeholder
    {
        public static List<Object> Read(string file)
        {
            var assets = new List<Object>();
            string[] lines = File.ReadAllLines(file);
            GameObject prefab = null;
            List<string> names = null;
            AssetBundleManifest manifest = null;
            links.Clear();
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] head = line.Split(new[] { ' ' }, 2);
                string rest = head.Length > 1 ? head[1].Trim() : "";
                switch (head[0])
                {
                    case "prefab": names = null; manifest = null; prefab = NewPrefab(rest, assets); continue;
                    case "sprites": prefab = null; manifest = null; names = new List<string>(); continue;
                    case "manifest": prefab = null; names = null; assets.Add(manifest = new AssetBundleManifest { name = "AssetBundleManifest" }); continue;
                    case "text":
                        assets.Add(new TextAsset(string.Join("\n", lines.Skip(i + 1))) { name = rest });
                        return assets;
                    case "bytes":
                        prefab = null; names = null; manifest = null;
                        string[] nf = rest.Split(' ');
                        // The bytes are read from the built file under StreamingAssets at the
                        // moment the placeholder is read, unlike a real bundle's TextAsset, which
                        // carries its own bytes.
                        assets.Add(new TextAsset(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, nf[1]))) { name = nf[0] });
                        continue;
                    case "sprite": case "texture": case "clip": case "video": case "material":
                        prefab = null; names = null; manifest = null;
                        assets.Add(Simple(head[0], rest));
                        continue;
                }
                // Each sprite of an atlas is a fixed 64 by 64 pixel rect on an empty texture of
                // the same name, unlike Unity, where a bundled sprite's rect and pixels come from
                // its imported texture.
                if (names != null) { assets.Add(Sprite.Create(new Texture2D { name = line }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)).Named(line)); continue; }
                if (manifest != null)
                {
                    string[] kv = line.Split(new[] { ':' }, 2);
                    manifest.deps[kv[0].Trim()] = kv.Length < 2 ? new string[0] : kv[1].Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                    continue;
                }
                if (prefab != null) AddObject(prefab, line);
            }
            foreach (Action link in links) link();
            return assets;
        }

        static Sprite Named(this Sprite s, string name) { s.name = name; return s; }

        static GameObject NewPrefab(string name, List<Object> assets)
        {
            var go = new GameObject(name, false, new Type[0]);
            assets.Add(go);
            return go;
        }

        static Object Simple(string kind, string rest)
        {
            string[] parts = rest.Split(' ');
            string name = parts[0];
            float length = 1;
            foreach (string p in parts.Skip(1))
                if (p.StartsWith("length=")) length = float.Parse(p.Substring(7), CultureInfo.InvariantCulture);
            switch (kind)
            {
                case "sprite": return Sprite.Create(new Texture2D { name = name }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)).Named(name);
                case "texture": return new Texture2D { name = name };
                // The clip's length comes from the header, or is 1 second when no length= is
                // given, unlike Unity, where AudioClip.length is read-only and follows from the
                // clip's samples and frequency.
                case "clip": return new AudioClip { name = name, length = length };
                case "material": return new Material { name = name };
                default:
                    var clip = (Object)Activator.CreateInstance(TypeByName("VideoClip"), true);
                    clip.name = name;
                    // Unity's VideoClip.length is a read-only double taken from the video file;
                    // here the header value is written through reflection instead, and nothing is
                    // set if the type has no length property.
                    clip.GetType().GetProperty("length")?.SetValue(clip, (double)length);
                    return clip;
            }
        }

        /// <summary>"[!]path: Comp(member=value; ...), Comp" adds that object (and its missing parents) to the prefab.</summary>
        static void AddObject(GameObject root, string line)
        {
            bool inactive = line.StartsWith("!");
            if (inactive) line = line.Substring(1);
            int colon = line.IndexOf(':');
            string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
            string comps = colon < 0 ? "" : line.Substring(colon + 1);
            List<(string type, string args)> list = SplitComponents(comps);
            GameObject go = path == root.name || path == "" ? root : Child(root, path, list.Any(c => c.type == "RectTransform"));
            if (inactive) go.activeSelfFlag = false;
            foreach (var (typeName, args) in list)
            {
                Type t = TypeByName(typeName) ?? throw new Exception("placeholder: no component type " + typeName);
                Component c = typeof(Transform).IsAssignableFrom(t) ? Transform(go, t) : go.GetComponent(t) ?? AddInert(go, t);
                foreach (string a in args.Split(';'))
                {
                    int eq = a.IndexOf('=');
                    if (eq > 0) Set(c, a.Substring(0, eq).Trim(), a.Substring(eq + 1).Trim());
                }
            }
        }

        static Component AddInert(GameObject go, Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        internal static Component Transform(GameObject go, Type t)
        {
            if (t.IsInstanceOfType(go.transform)) return go.transform;
            var rt = (Transform)Activator.CreateInstance(t, true);
            Transform old = go.transform;
            rt.gameObject = go;
            go.components[go.components.IndexOf(old)] = rt;
            go.transform = rt;
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (Transform ch in old.children) { ch.parentT = rt; rt.children.Add(ch); }
            rt.localPos = old.localPos; rt.localRot = old.localRot; rt.localScl = old.localScl;
            return rt;
        }

        static GameObject Child(GameObject root, string path, bool rect)
        {
            Transform t = root.transform;
            string[] parts = path.Split('/');
            int start = parts[0] == root.name ? 1 : 0;
            for (int i = start; i < parts.Length; i++)
            {
                Transform next = t.Find(parts[i]);
                if (next == null)
                {
                    var go = new GameObject(parts[i], false, rect ? new[] { typeof(RectTransform) } : new Type[0]);
                    go.transform.parentT = t;
                    t.children.Add(go.transform);
                    next = go.transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        static List<(string, string)> SplitComponents(string s)
        {
            var list = new List<(string, string)>();
            int depth = 0, start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                char ch = i < s.Length ? s[i] : ',';
                if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (ch == ',' && depth == 0)
                {
                    string part = s.Substring(start, i - start).Trim();
                    start = i + 1;
                    if (part.Length == 0) continue;
                    int p = part.IndexOf('(');
                    list.Add(p < 0 ? (part, "") : (part.Substring(0, p).Trim(), part.Substring(p + 1).TrimEnd(')')));
                }
            }
            return list;
        }

        static readonly List<Action> links = new List<Action>();

        static void Set(object target, string member, string value)
        {
            if (target is Component owner && Linked(target.GetType(), member) is Type lt)
            {
                links.Add(() =>
                {
                    bool call = typeof(UnityEngine.Events.UnityEvent).IsAssignableFrom(lt);
                    string path = call ? value.Substring(0, value.LastIndexOf(' ')) : value, method = value.Substring(path.Length).Trim();
                    Transform root = owner.transform.root, t = path == "." ? root : root.Find(path) ?? throw new Exception("placeholder: no object at " + path);
                    if (call)
                    {
                        Component on = t.gameObject.components.FirstOrDefault(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null) ?? throw new Exception("placeholder: no method " + value);
                        var ev = (UnityEngine.Events.UnityEvent)(target.GetType().GetProperty(member, Members)?.GetValue(target) ?? target.GetType().GetField(member, Members).GetValue(target));
                        ev.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), on, method));
                    }
                    else SetValue(target, member, lt == typeof(GameObject) ? t.gameObject : (object)(typeof(Transform).IsAssignableFrom(lt) ? t : t.gameObject.GetComponent(lt)));
                });
                return;
            }
            SetValue(target, member, (object)value);
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static Type Linked(Type t, string member)
        {
            Type m = t.GetProperty(member, Members)?.PropertyType ?? t.GetField(member, Members)?.FieldType;
            return m != null && (typeof(Component).IsAssignableFrom(m) || m == typeof(GameObject) || typeof(UnityEngine.Events.UnityEvent).IsAssignableFrom(m)) ? m : null;
        }

        static void SetValue(object target, string member, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                PropertyInfo p = t.GetProperty(member, F);
                if (p != null && p.CanWrite) { p.SetValue(target, value is string s ? Convert(s, p.PropertyType) : value); return; }
                FieldInfo f = t.GetField(member, F);
                if (f != null) { f.SetValue(target, value is string s2 ? Convert(s2, f.FieldType) : value); return; }
            }
            throw new Exception($"placeholder: {target.GetType().Name} has no member {member}");
        }

        static float F(string s) => float.Parse(s.Trim(), CultureInfo.InvariantCulture);

        public static object Convert(string v, Type type)
        {
            if (type == typeof(string)) return v;
            if (type.IsEnum) return Enum.Parse(type, v);
            float[] n() => v.Split(',').Select(F).ToArray();
            if (type == typeof(Vector2)) { var a = n(); return new Vector2(a[0], a[1]); }
            if (type == typeof(Vector3)) { var a = n(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
            if (type == typeof(Color)) { var a = n(); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1); }
            if (type == typeof(Quaternion)) { var a = n(); return Quaternion.Euler(a[0], a[1], a[2]); }
            if (type == typeof(Sprite))
            {
                // "<name>" or "<name> <width>x<height>" in pixels (100 pixels a unit)
                string[] s = v.Split(' '), wh = s.Length > 1 ? s[1].Split('x') : new[] { "64", "64" };
                return Sprite.Create(new Texture2D { name = s[0] }, new Rect(0, 0, F(wh[0]), F(wh[1])), new Vector2(0.5f, 0.5f)).Named(s[0]);
            }
            if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = v;
                return o;
            }
            return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        /// <summary>A component or asset type by its short name, Unity's namespaces first.</summary>
        public static Type TypeByName(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            var found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => x.Name == name && typeof(Object).IsAssignableFrom(x))
                .OrderBy(x => x.Namespace != null && x.Namespace.StartsWith("UnityEngine") ? 0 : 1).ToList();
            return types[name] = found.FirstOrDefault();
        }

        /// <summary>The asset of that name (any case) and type; else the only asset of that type.</summary>
        public static Object Pick(List<Object> assets, string name, Type type)
        {
            var ofType = assets.Where(type.IsInstanceOfType).ToList();
            return ofType.FirstOrDefault(a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase))
                ?? (ofType.Count == 1 ? ofType[0] : null);
        }
    }
}
