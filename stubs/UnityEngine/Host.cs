// Not Unity API: the stand-in's frame loop, what the engine does between the scripts' calls.
// The host (the example or a test) registers scenes, loads one and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static List<GameObject> _objects = new List<GameObject>();
        static List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly HashSet<GameObject> _kept = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        internal static List<Object> _toDestroy = new List<Object>();
        static List<(Object obj, float at)> _destroyLater = new List<(Object, float)>();
        static bool _building;
        static float _fixedTime;
        static (string name, AsyncOperation op)? _pendingLoad;

        public static bool Quit { get; internal set; }
        public static IEnumerable<GameObject> Objects => _objects.Where(g => !g._destroyed).ToList();

        public static void RegisterScene(string name, Action build) => _scenes[name] = build;

        // Forgets every object, coroutine and time; for a new start in the same process.
        public static void Reset()
        {
            _objects = new List<GameObject>(); _coroutines = new List<Coroutine>(); _kept.Clear();
            _touching = new HashSet<(Collider2D, Collider2D)>(); _toDestroy = new List<Object>();
            _destroyLater = new List<(Object, float)>(); _pendingLoad = null; _fixedTime = 0; Quit = false;
            Time.Reset(); Input.Reset(); Camera._main = null;
        }

        // Destroys the current scene's objects, builds the named one, then wakes it.
        public static void LoadScene(string name)
        {
            foreach (var g in _objects.Where(g => !_kept.Contains(g.transform.root.gameObject)).ToList()) DestroyNow(g);
            _objects.RemoveAll(g => g._destroyed);
            int first = _objects.Count;
            _building = true;
            try { _scenes[name](); } finally { _building = false; }
            foreach (var g in _objects.Skip(first).ToList())
                if (g.activeInHierarchy)
                    foreach (var c in g._components.OfType<MonoBehaviour>().ToList()) Wake(c);
        }

        internal static void Register(GameObject g) => _objects.Add(g);
        internal static void KeepOnLoad(Object o) => _kept.Add(o as GameObject ?? (o as Component)?.gameObject);
        internal static void DestroyLater(Object o, float t) => _destroyLater.Add((o, Time.time + t));

        internal static void Added(Component c)
        {
            if (!_building && c is MonoBehaviour m && c.gameObject.activeInHierarchy) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (m._destroyed || !m.gameObject.activeInHierarchy) return;
            if (!m._awoken) { m._awoken = true; Call(m, "Awake", null, false, true); }
            if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable", null, false, true);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (var t in g.transform.Tree().ToList())
            {
                bool chain = true;
                for (var k = t; k != g.transform; k = k.parent) chain &= k.gameObject._activeSelf;
                if (!chain) continue;
                foreach (var m in t.gameObject._components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) { if (!_building) Wake(m); continue; }
                    if (m.enabled && m._awoken) Call(m, "OnDisable", null, false, true);
                    StopCoroutines(m, null);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour m) || _building) return;
            if (enabled && !m._awoken) Wake(m);
            else Call(m, enabled ? "OnEnable" : "OnDisable", null, false, true);
        }

        // ---- messages ----
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type t, string name)
        {
            if (_methods.TryGetValue((t, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                list.AddRange(k.GetMethods(All | BindingFlags.DeclaredOnly).Where(mi => mi.Name == name && mi.GetParameters().Length <= 1));
            return _methods[(t, name)] = list.ToArray();
        }

        // Calls a method by name as Unity does; an exception is printed and stops only this call.
        internal static bool Call(MonoBehaviour m, string name, object arg, bool hasArg, bool lifeCycle = false)
        {
            var methods = Methods(m.GetType(), name);
            if (methods.Length == 0) return false;
            var mi = methods.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? methods[0];
            var args = mi.GetParameters().Length == 1 ? new[] { arg } : null;
            try
            {
                var result = mi.Invoke(m, args);
                if (result is IEnumerator routine && mi.ReturnType == typeof(IEnumerator)) StartCoroutine(m, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static void Send(GameObject g, string name, object arg, bool hasArg, bool require = true)
        {
            bool any = false;
            foreach (var m in g._components.OfType<MonoBehaviour>().ToList()) any |= Call(m, name, arg, hasArg);
            if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); co._done = true; return co; }
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour m, IEnumerator routine)
        {
            foreach (var co in _coroutines.Where(c => c._owner == m && (routine == null || c._stack.Contains(routine)))) co._stopped = true;
        }

        static bool Alive(Coroutine co) => !co._done && !co._stopped && !co._owner._destroyed && co._owner.gameObject.activeInHierarchy;

        // Runs the coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            while (Alive(co))
            {
                var top = co._stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co._done = true; return; }
                if (!more)
                {
                    co._stack.Pop();
                    if (co._stack.Count == 0) { co._done = true; return; }
                    continue;
                }
                var y = top.Current;
                co._wait = y; co._frame = Time.frameCount;
                if (y is IEnumerator nested) { co._stack.Push(nested); continue; }
                if (y is Coroutine inner && (inner._done || inner._stopped)) continue;
                if (y is WaitForSeconds w) co._until = Time.time + w._seconds;
                if (y is WaitForSecondsRealtime r) co._until = Time.realtimeSinceStartup + r._seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co._wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co._until - 1e-5f;
                case WaitForSecondsRealtime _: return !endOfFrame && Time.realtimeSinceStartup >= co._until - 1e-5f;
                case Coroutine inner: return !endOfFrame && (inner._done || inner._stopped || !Alive(inner));
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame && co._frame < Time.frameCount;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            for (int i = 0; i < _coroutines.Count; i++)
            {
                var co = _coroutines[i];
                if (Alive(co) && Ready(co, endOfFrame)) Step(co);
            }
            _coroutines.RemoveAll(c => !Alive(c) && (c._done = true));
        }

        // ---- frames ----
        static List<MonoBehaviour> Live() =>
            _objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).Where(m => m.enabled && m._awoken && !m._destroyed).ToList();

        static void Each(string name, List<MonoBehaviour> list)
        {
            foreach (var m in list) if (!m._destroyed && m.enabled && m.gameObject.activeInHierarchy) Call(m, name, null, false, true);
        }

        // One frame of 1/60 s.
        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (var m in Live().Where(m => !m._started)) { m._started = true; if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "Start", null, false, true); }
            _fixedTime += Time.deltaTime;
            // The fixed step runs at most once per frame when fixedDeltaTime is 1/60; it is
            // skipped only while timeScale is zero or the leftover time is short of one step.
            while (Time.timeScale > 0 && _fixedTime >= Time.fixedDeltaTime - 1e-6f) { _fixedTime -= Time.fixedDeltaTime; Each("FixedUpdate", Live()); }
            var live = Live();
            Each("Update", live.Where(m => m._started).ToList());
            RunCoroutines(false);
            Each("LateUpdate", Live().Where(m => m._started).ToList());
            // Trigger messages come after LateUpdate here, unlike Unity, which sends them in the
            // physics step right after FixedUpdate.
            Triggers();
            RunCoroutines(true);
            foreach (var d in _destroyLater.Where(d => Time.time >= d.at).ToList()) { _destroyLater.Remove(d); Object.Destroy(d.obj); }
            while (_toDestroy.Count > 0)
            {
                var list = _toDestroy; _toDestroy = new List<Object>();
                foreach (var o in list) DestroyNow(o);
            }
            _objects.RemoveAll(g => g._destroyed);
            if (_pendingLoad is var (scene, op))
            {
                _pendingLoad = null;
                LoadScene(scene);
                op.isDone = true; op.progress = 1;
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !Quit; t += FrameTime) Frame();
        }

        internal static AsyncOperation LoadLater(string scene)
        {
            var op = new AsyncOperation();
            _pendingLoad = (scene, op);
            return op;
        }

        static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform._children.ToList()) DestroyNow(child.gameObject);
                foreach (var m in g._components.OfType<MonoBehaviour>().ToList())
                {
                    if (m._awoken && m.enabled && g.activeInHierarchy) Call(m, "OnDisable", null, false, true);
                    if (m._awoken) Call(m, "OnDestroy", null, false, true);
                    m._destroyed = true;
                }
                foreach (var c in g._components) c._destroyed = true;
                g.transform.parent?._children.Remove(g.transform);
                g._destroyed = true;
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                // Only OnDestroy is called when one component is destroyed, unlike Unity, which
                // first calls OnDisable on an enabled script.
                if (c is MonoBehaviour m && m._awoken) Call(m, "OnDestroy", null, false, true);
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else o._destroyed = true;
        }

        // ---- 2D triggers: two colliders that begin to overlap tell the scripts on both objects ----
        static void Triggers()
        {
            // Only enabled CircleCollider2D pairs are tested, and only OnTriggerEnter2D is sent;
            // isTrigger and Rigidbody2D are not checked and no OnTriggerStay2D or OnTriggerExit2D
            // is sent, unlike Unity, which needs a trigger and a Rigidbody2D and sends all three.
            var cols = _objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].Overlaps(cols[j])) now.Add(cols[i]._id < cols[j]._id ? (cols[i], cols[j]) : (cols[j], cols[i]));
            foreach (var (a, b) in now.Where(p => !_touching.Contains(p)).ToList())
            {
                foreach (var m in a.gameObject._components.OfType<MonoBehaviour>().ToList()) if (!b._destroyed) Call(m, "OnTriggerEnter2D", b, true);
                foreach (var m in b.gameObject._components.OfType<MonoBehaviour>().ToList()) if (!a._destroyed) Call(m, "OnTriggerEnter2D", a, true);
            }
            _touching = now;
        }

        // ---- Instantiate: a copy of the object with its components and children; references inside it point into the copy ----
        internal static Object Clone(Object original, Transform parent)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = _building; _building = true;
            GameObject copy;
            try { copy = CopyTree(root, map); } finally { _building = was; }
            copy.transform.parent = parent;
            // RawCopy copies every field, private and non-serialized ones too, and only plain
            // Object fields and generic lists are remapped into the copy, unlike Unity, which
            // copies serialized fields alone and also remaps references held in arrays.
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            if (!_building && copy.activeInHierarchy)
                foreach (var t in copy.transform.Tree().Where(t => t.gameObject.activeInHierarchy).ToList())
                    foreach (var m in t.gameObject._components.OfType<MonoBehaviour>().ToList()) Wake(m);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name + (src.transform.parent == null || !map.ContainsKey(src.transform.parent) ? "(Clone)" : ""))
            { tag = src.tag, layer = src.layer, _activeSelf = src._activeSelf };
            map[src] = g;
            var t = g.transform; var st = src.transform;
            t.localPosition = st.localPosition; t.localScale = st.localScale; t.localEulerAngles = st.localEulerAngles;
            map[st] = t;
            foreach (var c in src._components.Where(c => !(c is Transform)))
            {
                var cc = (Component)c.RawCopy();
                cc._gameObject = g;
                if (cc is MonoBehaviour m) { m._awoken = false; m._started = false; }
                g._components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in st._children.ToList()) CopyTree(child.gameObject, map).transform.parent = t;
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var k = c.GetType(); k != null && k != typeof(Component); k = k.BaseType)
                foreach (var f in k.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is IList list && f.FieldType.IsGenericType && !(v is Array))
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var item in list) copy.Add(item is Object io && map.TryGetValue(io, out var m) ? m : item);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
