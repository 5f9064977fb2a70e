// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour):
// a plain scene graph that lets the scripts run; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        // Gone at the end of the frame, as in Unity.
        public static void Destroy(Object obj) { if (!IsNull(obj)) Host._toDestroy.Add(obj); }
        public static void Destroy(Object obj, float t) => Host.DestroyLater(obj, t);
        public static void DontDestroyOnLoad(Object obj) => Host.KeepOnLoad(obj);
        public static T FindObjectOfType<T>() where T : Object =>
            Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent);
        /// <summary>
        /// The rotation argument is ignored and only the position is set, unlike Unity, which
        /// applies both to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (T)Host.Clone(original, null);
            (copy as GameObject ?? (copy as Component)?.gameObject).transform.position = position;
            return copy;
        }
        internal Object RawCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { _gameObject = this };
            _components.Add(transform);
            Host.Register(this);
        }

        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            Host.Added(c);
            return c;
        }
        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject._components.OfType<T>()).ToArray();
        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also accepts a path with '/'
        /// separators.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string t) => Host.Objects.FirstOrDefault(g => g.tag == t && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string t) => Host.Objects.Where(g => g.tag == t && g.activeInHierarchy).ToArray();

        // Calls the method of that name on each script of this object, with the argument where it takes one.
        public void SendMessage(string methodName) => Host.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value, true);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Host.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
        /// <summary>
        /// Each object in the tree logs its own error when it has no receiver, unlike Unity, which
        /// logs once when nothing in the tree receives the message.
        /// </summary>
        public void BroadcastMessage(string methodName) { foreach (var t in transform.Tree().ToList()) Host.Send(t.gameObject, methodName, null, false); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
        public override string name { get => _gameObject.name; set => _gameObject.name = value; }
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string t) => tag == t;
        public void SendMessage(string methodName) => _gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => _gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion localRotation = Quaternion.identity;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps localPosition, so the world position moves, unlike Unity, whose
        /// parent setter and SetParent(p) keep the world position; the worldPositionStays argument
        /// below is ignored.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                bool was = gameObject.activeInHierarchy;
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
                if (was != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject, !was);
            }
        }
        public void SetParent(Transform p) => parent = p;
        public void SetParent(Transform p, bool worldPositionStays) => parent = p;
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int i) => _children[i];
        /// <summary>
        /// Looks at direct children by name only, unlike Unity, which also follows a '/' path into
        /// deeper children.
        /// </summary>
        public Transform Find(string n) => _children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(_children.SelectMany(c => c.Tree()));

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        // The parent's position plus the scaled local position; rotations are not applied.
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var s = _parent.lossyScale; var d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        /// <summary>
        /// Reads and writes the local angles, unlike Unity, where eulerAngles is the world
        /// rotation.
        /// </summary>
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        /// <summary>
        /// Adds to localPosition, so the world move is scaled by the parent's scale, unlike Unity,
        /// where Translate moves by world units along the object's own axes.
        /// </summary>
        public void Translate(Vector3 v) => localPosition += v;
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy) Host.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;
        public bool useGUILayout;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine._stopped = true; }
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this, null);
        /// <summary>
        /// Runs as a coroutine, so StopAllCoroutines and deactivation cancel it, unlike Unity,
        /// where an Invoke is cancelled only by CancelInvoke or by destroying the object.
        /// </summary>
        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));
        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Call(this, methodName, null, false);
        }
        public static void print(object message) => Debug.Log(message);
    }

    // What StartCoroutine returns; a coroutine that yields it waits until it finishes.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _wait;
        internal float _until;
        internal int _frame;
        internal bool _done, _stopped;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _stack.Push(routine); }
    }
}
