// Stand-in for the game engine: the runtime the host drives (scenes, frames, messages, coroutines, Invoke, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> live = new List<GameObject>();
        public static IEnumerable<GameObject> Objects => live.ToArray().Where(go => go); // every live object, active or not
        internal static List<Object> toDestroy = new List<Object>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        static int building;
        static double fixedAcc;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        public static bool QuitRequested { get; internal set; }
        public static List<string> Errors { get; } = new List<string>();
        public static event Action OnFrame;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("scene not registered: " + name);
            foreach (var go in live.ToArray())
                if (go.IsLive && go.transform.parentT == null && !go.kept) DestroyNow(go);
            live.RemoveAll(g => !g.IsLive);
            building++;
            try { build(); }
            catch (Exception e) { Report("scene " + name, e); }
            finally { building--; }
            if (building == 0)
                foreach (var go in live.ToArray()) Sync(go, false);
        }

        public static void SetMouseButton(bool down) => Input.pending = down;

        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            MakeAsset(go);
            return go;
        }

        // engine lists compare by reference (Object.Equals treats destroyed objects as null)
        internal static int IndexOfRef<T>(List<T> list, T item) where T : class => list.FindIndex(x => ReferenceEquals(x, item));
        internal static void RemoveRef<T>(List<T> list, T item) where T : class { int i = IndexOfRef(list, item); if (i >= 0) list.RemoveAt(i); }

        internal static void MakeAsset(GameObject go)
        {
            go.asset = true;
            RemoveRef(live, go);
            foreach (Transform c in go.transform) MakeAsset(c.gameObject);
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo zero = null, one = null;
                foreach (var m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) zero = m; else if (n == 1) one = m;
                }
                found = withArg ? one ?? zero : zero;
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static bool Send(Component c, string method, object arg = null, bool withArg = false)
        {
            if (!(c is MonoBehaviour mb)) return false;
            var m = FindMethod(c.GetType(), method, withArg);
            if (m == null) return false;
            try
            {
                object[] args = null;
                var ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    var pt = ps[0].ParameterType;
                    if (arg == null ? pt.IsValueType : !pt.IsInstanceOfType(arg)) return false;
                    args = new[] { arg };
                }
                var ret = m.Invoke(c, args);
                if (ret is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(c.GetType().Name + "." + method, e.InnerException ?? e); }
            catch (Exception e) { Report(c.GetType().Name + "." + method, e); }
            return true;
        }

        internal static void Report(string where, Exception e)
        {
            string msg = where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(msg);
            Console.Error.WriteLine(msg);
            Console.Error.WriteLine(e.StackTrace);
        }

        public static void SendMessage(GameObject go, string method, object arg = null)
        {
            if (!go) return;
            foreach (var c in go.components.ToArray())
                if (!c.destroyed) Send(c, method, arg, arg != null);
        }

        public static void Broadcast(string method, object arg = null)
        {
            foreach (var go in live.ToArray())
                if (go.IsLive && go.activeInHierarchy) SendMessage(go, method, arg);
        }

        // ---- life cycle ----

        // Brings the components of go (and, if deep, its children) in line with their active/enabled state:
        // Awake once the object is active, OnEnable/OnDisable as the state changes.
        internal static void Sync(GameObject go, bool deep = true)
        {
            if (building > 0 || !go.IsLive) return;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed || !go.IsLive) continue;
                bool act = go.activeInHierarchy;
                if (!act) StopCoroutines(c);
                if (act && !c.awoken) { c.awoken = true; Send(c, "Awake"); }
                bool want = go.activeInHierarchy && c.IsEnabled && !c.destroyed;
                if (want && !c.enabledState) { c.enabledState = true; Send(c, "OnEnable"); if (c is Animator a) a.Enabled(); }
                else if (!want && c.enabledState) { c.enabledState = false; Send(c, "OnDisable"); }
            }
            if (deep)
                foreach (Transform t in go.transform) Sync(t.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform passed alone is skipped silently here; Unity refuses to destroy a
            // Transform and logs an error.
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform) DestroyNow(t.gameObject);
                foreach (var c in go.components.ToArray()) Unload(c);
                if (go.transform.parentT != null) RemoveRef(go.transform.parentT.children, go.transform);
                go.transform.parentT = null;
                go.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                Unload(c);
                RemoveRef(c.gameObject.components, c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void Unload(Component c)
        {
            if (c.enabledState) { c.enabledState = false; Send(c, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        // ---- Find ----

        internal static GameObject Find(string name)
        {
            if (name.StartsWith("/"))
            {
                var parts = name.Substring(1).Split('/');
                foreach (var go in live)
                {
                    if (!go.IsLive || go.transform.parentT != null || go.name != parts[0] || !go.active) continue;
                    var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            var path = name.Split('/');
            foreach (var go in live)
            {
                if (!go.IsLive || go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.transform;
                int i = path.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.name != path[i]) break;
                }
                if (i < 0) return go;
            }
            return null;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (!srcGo) throw new ArgumentException("Instantiate: the object is null or not a GameObject/Component");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var root = CloneTree(srcGo, null, map, pairs);
            root.name = srcGo.name + "(Clone)";
            root.transform.localPosition = srcGo.transform.position;
            root.transform.localRotation = srcGo.transform.rotation;
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            Sync(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { active = src.active, layer = src.layer, tagName = src.tagName };
            if (src.transform is RectTransform) go.Attach(new RectTransform());
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var ch in src.transform.children)
                if (!ch.destroyed) CloneTree(ch.gameObject, go.transform, map, pairs);
            return go;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        // Game scripts: public fields, as the engine serializes them. Engine components: all their state.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool own = t.Assembly == engineAssembly;
                if (own && (t == typeof(MonoBehaviour))) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Private fields marked SerializeField are skipped here; Unity's Instantiate
                    // copies them too.
                    if (!own && !f.IsPublic) continue;
                    if (!own && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Material m: return m.Copy();
                case Object o: return map.TryGetValue(o, out var to) ? to : o;
                case string _: return v;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                    return arr;
                case IDictionary d:
                    var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in d) nd[e.Key] = e.Value;
                    return nd;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(CopyValue(e, map, depth + 1));
                    return nl;
            }
            var type = v.GetType();
            if (type.IsValueType || depth > 7 || typeof(Delegate).IsAssignableFrom(type) || !type.IsDefined(typeof(SerializableAttribute), false)) return v;
            var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (routine == null) { co.done = true; return co; }
            if (!owner.gameObject.IsLive || !owner.gameObject.activeInHierarchy)
            {
                // as the engine does: an error in the log, nothing started
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && co.routine == routine) co.done = true;
        }

        internal static void StopCoroutines(Component c)
        {
            foreach (var co in coroutines) if (co.owner == c) co.done = true;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(co.owner.GetType().Name + " coroutine", e); more = false; }
            if (!more || co.done) { co.done = true; return; }
            co.wait = co.routine.Current;
            co.frame = Time.frameCount;
            if (co.wait is WaitForSeconds w) co.until = Time.timeD + w.seconds;
            else if (co.wait is WaitForSecondsRealtime r) co.until = Time.realD + r.seconds;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.timeD >= co.until - 1e-7;
                case WaitForSecondsRealtime _: return Time.realD >= co.until - 1e-7;
                case WWW w: return w.isDone;
                case Coroutine c: return c.done;
                // WaitForEndOfFrame and WaitForFixedUpdate land here and resume on the next frame
                // after Update; Unity resumes WaitForEndOfFrame at the end of the same frame and
                // WaitForFixedUpdate after the next FixedUpdate.
                default: return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) =>
            invokes.Add((owner, method, Time.timeD + time));

        // ---- the frame ----

        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.Advance();
            foreach (var op in loads.ToArray()) op.Tick();
            RunStarts();
            fixedAcc += Time.deltaTime;
            int steps = 0;
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0 && steps++ < 10)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.inFixed = true;
                try { Each("FixedUpdate"); } finally { Time.inFixed = false; }
            }
            RunStarts();
            Each("Update");
            RunCoroutines();
            RunInvokes();
            try { OnFrame?.Invoke(); } catch (Exception e) { Report("OnFrame", e); }
            foreach (var go in live.ToArray())
                if (go.IsLive && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is Animator a && c.enabledState) a.Step();
            Each("LateUpdate");
            Each("OnGUI");
            FlushDestroy();
        }

        static void RunStarts()
        {
            foreach (var go in live.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c.enabledState && !c.started && !c.destroyed) { c.started = true; Send(c, "Start"); }
            }
        }

        static void Each(string message)
        {
            foreach (var go in live.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c.enabledState && c.started && !c.destroyed && go.IsLive) Send(c, message);
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.frame != Time.frameCount && Ready(co)) Step(co); // a yield resumes at a later frame
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            var now = Time.timeD;
            var due = invokes.FindAll(i => i.due <= now + 1e-7);
            if (due.Count == 0) return;
            invokes.RemoveAll(i => i.due <= now + 1e-7);
            foreach (var inv in due)
                if (inv.owner) Send(inv.owner, inv.method);
        }

        static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                var list = toDestroy;
                toDestroy = new List<Object>();
                foreach (var o in list) DestroyNow(o);
            }
            live.RemoveAll(g => !g.IsLive);
        }
    }
}
