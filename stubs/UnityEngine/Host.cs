// Stand-in for the Unity engine (UnityEngine): the host's frame loop, lifecycle calls, messages, cloning and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does between frames; the only addition to Unity's surface.
    /// </summary>
    public static class Host
    {
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static bool inEof, buildingAsset;
        internal class Inv { public MonoBehaviour mb; public string name; public float due, rate; }

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            Starts();
            // One call runs FixedUpdate once and moves bodies by this frame's delta; Unity runs
            // FixedUpdate zero or more times per frame on its fixed timestep.
            Each("FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Each("Update");
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                if (Object.IsNull(i.mb)) { invokes.Remove(i); continue; }
                Call(i.mb, i.name);
            }
            Coroutines(false);
            Each("LateUpdate");
            inEof = true;
            Coroutines(true);
            inEof = false;
            foreach (var d in destroyQueue.ToArray())
                if (d.time <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            Input.Reset();
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void Reset()
        {
            foreach (var go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            scene.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            inEof = false;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
            Application.loadedLevelName = "";
            Resources.cache.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in scene.ToArray())
                foreach (var c in go.comps.ToArray())
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Starts()
        {
            for (int n = 0; n < 8; n++)
            {
                bool any = false;
                foreach (var mb in Behaviours())
                    if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        mb.started = any = true;
                        Call(mb, "Start");
                    }
                if (!any) break;
            }
        }

        static void Each(string name)
        {
            foreach (var mb in Behaviours())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && Find(mb.GetType(), name).Length > 0) Call(mb, name);
        }

        static void Coroutines(bool eof)
        {
            foreach (var mb in Behaviours())
                foreach (var c in mb.coroutines.ToArray())
                    if (!mb.destroyed && c.Ready(eof)) c.Step();
        }

        internal static MethodInfo[] Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                foreach (var m in b.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => SameParams(x, m))) list.Add(m);
            return methods[(t, name)] = list.ToArray();
        }
        static bool SameParams(MethodInfo a, MethodInfo b)
        {
            var pa = a.GetParameters(); var pb = b.GetParameters();
            return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
        }

        internal static MethodInfo Pick(Type t, string name, object value)
        {
            var all = Find(t, name);
            if (value != null)
                foreach (var m in all) { var p = m.GetParameters(); if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value)) return m; }
            foreach (var m in all) if (m.GetParameters().Length == 0) return m;
            if (value == null)
                foreach (var m in all) { var p = m.GetParameters()[0]; if (p.HasDefaultValue || !p.ParameterType.IsValueType) return m; }
            return null;
        }
        internal static object[] Args(MethodInfo m, object value)
        {
            var p = m.GetParameters();
            if (p.Length == 0) return null;
            return new[] { value == null && p[0].HasDefaultValue ? p[0].DefaultValue : value };
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            try { return m.Invoke(mb, Args(m, value)); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Pick(mb.GetType(), name, null);
            if (m == null || m.GetParameters().Length > 0) return;
            var r = Invoke(mb, m, null);
            if (r is IEnumerator e && name == "Start") mb.StartCoroutine(e);
        }

        internal static bool Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool got = false;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Pick(mb.GetType(), name, value);
                if (m == null) continue;
                got = true;
                Invoke(mb, m, value);
            }
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
            return got;
        }

        internal static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.transform.children.ToArray()) Walk(c.gameObject, list);
        }

        internal static List<(GameObject, bool)> States(GameObject root)
        {
            var all = new List<GameObject>();
            Walk(root, all);
            return all.ConvertAll(g => (g, g.activeInHierarchy));
        }

        internal static void Transition(List<(GameObject go, bool was)> states)
        {
            foreach (var (go, was) in states)
            {
                if (go.destroyed || go.activeInHierarchy == was) continue;
                foreach (var c in go.comps.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (was) { Disable(mb); mb.StopAllCoroutines(); }
                    else if (go.activeInHierarchy) Wake(mb);
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.enabledCalled) return;
            mb.enabledCalled = true;
            Call(mb, "OnEnable");
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (var ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (var c in go.comps.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.destroyed = go.transform.destroyed = true;
                var p = go.transform._parent;
                if (p != null) p.children.Remove(go.transform);
                scene.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform && !c.go.destroyed) { DestroyNow(c.go); return; }
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    mb.StopAllCoroutines();
                    if (mb.awoken) Call(mb, "OnDestroy");
                    invokes.RemoveAll(i => i.mb == (object)mb);
                }
                c.destroyed = true;
                if (!(c is Transform)) c.go.comps.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        /// <summary>
        /// The fields Unity would serialize (all fields of the engine's own types).
        /// </summary>
        internal static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object) && b != typeof(object); b = b.BaseType)
                foreach (var f in b.GetFields(All))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
                    if (b.Namespace == "UnityEngine" || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            return fieldCache[t] = list.ToArray();
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                // Any other object gets a shallow copy of all its fields, private and
                // non-serialized ones too; Unity's Instantiate carries over only serialized
                // fields.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.m_InstanceID = Object.NewId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            buildingAsset = true;
            GameObject root;
            try { root = Copy(src, map); }
            finally { buildingAsset = false; }
            root.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform))
                {
                    foreach (var f in Fields(sc.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(sc), map));
                    if (sc is Behaviour sb) ((Behaviour)pair.Value).m_Enabled = sb.m_Enabled;
                }
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            var all = new List<GameObject>();
            Walk(root, all);
            foreach (var g in all) { g.asset = false; scene.Add(g); }
            foreach (var g in all)
                if (g.activeInHierarchy)
                    foreach (var c in g.comps.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Wake(mb);
            return map[original is GameObject ? src : original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.layer = src.layer;
            go.tag = src.tag;
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            var t = go.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            map[src.transform] = t;
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.comps.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = Copy(ch.gameObject, map);
                cg.transform._parent = t;
                t.children.Add(cg.transform);
            }
            return go;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) copy.Add(Remap(x, map));
                return copy;
            }
            if (v != null && v.GetType().IsClass && v.GetType().IsSerializable && !(v is string))
            {
                var copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                foreach (var f in Fields(v.GetType())) f.SetValue(copy, Remap(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }
}
