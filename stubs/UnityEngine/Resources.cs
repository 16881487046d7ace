// Stand-in for the Unity engine (UnityEngine): Resources over the Resources folder, TextAsset and prefabs written as JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    /// <summary>
    /// Reads Host.ResourcesPath: text files are TextAssets, .prefab files are JSON prefabs, art is a blank placeholder.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExt = { ".xml", ".json", ".txt" };
        static readonly Type[] art = { typeof(AudioClip), typeof(Texture) };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = LoadFile(path);
            var hit = Fit(asset, systemTypeInstance);
            if (hit != null) return hit;
            // A missing AudioClip or Texture gives a new blank object named after the last part of
            // the path in this stub, unlike Unity, whose Resources.Load returns null when no asset
            // is at the path.
            if (asset == null && Array.IndexOf(art, systemTypeInstance) >= 0)
            {
                var o = (Object)Activator.CreateInstance(systemTypeInstance);
                o.name = Path.GetFileName(path);
                return o;
            }
            return null;
        }
        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            var dir = Path.Combine(Host.ResourcesPath, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var f in files)
            {
                var rel = Path.GetRelativePath(Host.ResourcesPath, f).Replace('\\', '/');
                var asset = LoadFile(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                    list.AddRange(go.GetComponentsInChildren(systemTypeInstance, true));
                else if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) list.Add(asset);
            }
            return list.ToArray();
        }

        static Object Fit(Object asset, Type type)
        {
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        static Object LoadFile(string path)
        {
            if (cache.TryGetValue(path, out var hit)) return hit;
            Object asset = null;
            var file = Path.Combine(Host.ResourcesPath, path);
            if (File.Exists(file + ".prefab")) asset = Prefab.Build(File.ReadAllText(file + ".prefab"));
            else
                foreach (var ext in textExt)
                    if (File.Exists(file + ext)) { asset = new TextAsset(File.ReadAllBytes(file + ext)); break; }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                cache[path] = asset;
            }
            return asset;
        }
    }

    /// <summary>
    /// A prefab as JSON: {"name","active"?,"layer"?,"components":{Type:{member:value}},"children":[...]}.
    /// </summary>
    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(string json)
        {
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var fills = new List<(Component, JsonElement)>();
            bool was = Host.buildingAsset;
            Host.buildingAsset = true;
            try
            {
                var root = Node(doc.RootElement, null, fills);
                foreach (var (c, values) in fills)
                    foreach (var p in values.EnumerateObject()) Set(c, p.Name, p.Value, root);
                return root;
            }
            finally { Host.buildingAsset = was; }
        }

        static GameObject Node(JsonElement e, Transform parent, List<(Component, JsonElement)> fills)
        {
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject");
            if (parent != null) { go.transform._parent = parent; parent.children.Add(go.transform); }
            if (e.TryGetProperty("active", out var a) && !a.GetBoolean()) go.SetActive(false);
            if (e.TryGetProperty("layer", out var l)) go.layer = l.GetInt32();
            if (e.TryGetProperty("components", out var cs))
                foreach (var p in cs.EnumerateObject())
                {
                    var type = TypeOf(p.Name);
                    var c = go.GetComponent(type);
                    if (c == null || !(c is Transform)) c = go.AddComponent(type);
                    fills.Add((c, p.Value));
                }
            if (e.TryGetProperty("children", out var ch))
                foreach (var x in ch.EnumerateArray()) Node(x, go.transform, fills);
            return go;
        }

        static Type TypeOf(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types; }
                foreach (var x in all)
                    if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract) return types[name] = x;
            }
            throw new InvalidOperationException("prefab component type not found: " + name);
        }

        static void Set(object target, string member, JsonElement v, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Value(v, f.FieldType, root)); return; }
                var p = t.GetProperty(member, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Value(v, p.PropertyType, root)); return; }
            }
            throw new InvalidOperationException("prefab: no member " + member + " on " + target.GetType().Name);
        }

        static float F(JsonElement a, int i) { return i < a.GetArrayLength() ? a[i].GetSingle() : 0f; }

        static object Value(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String)
            {
                var s = v.GetString();
                if (!s.StartsWith("/")) return Resources.Load(s, t);
                var tr = s == "/" ? root.transform : root.transform.Find(s.Substring(1));
                if (tr == null) throw new InvalidOperationException("prefab: no object at " + s);
                if (t == typeof(GameObject) || t == typeof(Object)) return tr.gameObject;
                return tr.GetComponent(t);
            }
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
            if (t.IsArray)
            {
                var a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (var x in v.EnumerateArray()) a.SetValue(Value(x, t.GetElementType(), root), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in v.EnumerateArray()) l.Add(Value(x, t.GetGenericArguments()[0], root));
                return l;
            }
            var o = Activator.CreateInstance(t, true);
            foreach (var p in v.EnumerateObject()) Set(o, p.Name, p.Value, root);
            return o;
        }
    }
}
