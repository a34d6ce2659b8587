// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms,
// Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        /// <summary>As in the engine, a destroyed object compares equal to null and tests false.</summary>
        public static implicit operator bool(Object o) => !IsNull(o);
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) && IsNull(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject ?? (original as Component).gameObject;
            var map = GameObject.Copy(go);
            var copy = (GameObject)map[go];
            copy.name = go.name + "(Clone)";
            copy.transform.localPosition = go.transform.localPosition;
            Engine.Add(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T t = Instantiate(original);
            Transform tr = t as Transform ?? (t as GameObject)?.transform ?? (t as Component).transform;
            tr.position = position;
            tr.eulerAngles = rotation.eulerAngles;
            return t;
        }

        /// <summary>Removes a game object (with its children) or a component at the end of the
        /// frame, or t seconds of scaled time later; the earliest time asked for stands.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.Active())
                foreach (var c in go.components)
                    if (c is T t) return t;
            return null;
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag is assigned that the
        /// project has not defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf_ = true;
        internal bool kept;
        internal bool prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Add(this);
        }

        GameObject(string name, bool inScene) { this.name = name; }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isPrefab => prefab;

        /// <summary>
        /// This only sets the flag; Unity also runs OnEnable or OnDisable on the object's scripts
        /// within SetActive.
        /// </summary>
        public void SetActive(bool value) => activeSelf_ = value;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        /// <summary>
        /// This call runs no script method, while Unity calls a new script's Awake inside
        /// AddComponent on an active object. The name is also copied once here, whereas Unity's
        /// component name always follows the game object's.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>() where T : class => transform.GetComponentInParent<T>();

        /// <summary>
        /// The whole name is compared, so '/' matches only literally; Unity reads '/' as a path
        /// through parents.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// No tag list is kept, so an undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);

        /// <summary>Copies go with its children and components; fields that point inside the copied
        /// hierarchy (arrays too) are pointed at the copies. Returns each original's copy.</summary>
        internal static Dictionary<Object, Object> Copy(GameObject go)
        {
            var map = new Dictionary<Object, Object>();
            var all = go.transform.Descendants().Select(t => t.gameObject).ToList();
            foreach (var g in all)
            {
                var n = new GameObject(g.name, false) { tag = g.tag, layer = g.layer, activeSelf_ = g.activeSelf_ };
                map[g] = n;
                foreach (var c in g.components)
                {
                    var k = c.Clone();
                    k.gameObject = n;
                    n.components.Add(k);
                    map[c] = k;
                }
            }
            foreach (var g in all)
            {
                var t = (Transform)map[g.transform];
                t.children.Clear();
                t.parent = g.transform.parent != null && map.TryGetValue(g.transform.parent, out var p) ? (Transform)p : null;
                if (t.parent != null) t.parent.children.Add(t);
            }
            foreach (var c in all.SelectMany(g => g.components)) Remap(map[c], map);
            return map;
        }

        static void Remap(object o, Dictionary<Object, Object> map)
        {
            for (var type = o.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonCopiedAttribute))) continue;
                    object v = f.GetValue(o);
                    if (v is Object u && map.TryGetValue(u, out var m)) f.SetValue(o, m);
                    else if (v is Array a && a.Rank == 1)
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b.GetValue(i) is Object e && map.TryGetValue(e, out var me)) b.SetValue(me, i);
                        f.SetValue(o, b);
                    }
                }
        }
    }

    /// <summary>Marks engine fields that Instantiate leaves to the copy itself.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class NonCopiedAttribute : Attribute { }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        /// <summary>
        /// Activity is not checked here, whereas Unity by default returns only components on active
        /// game objects.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T c) return c;
            return null;
        }

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        [NonCopied] internal Transform parent_;
        [NonCopied] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get => parent_; set => SetParent(value); }
        public Transform root => parent_ == null ? this : parent_.root;

        /// <summary>
        /// Only the world position is kept. Unity's SetParent also keeps world rotation and scale,
        /// while here localEulerAngles and localScale stay as they were.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
            position = world;
        }

        internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Descendants()));

        static Vector3 Turn(Vector3 p, float deg)
        {
            double r = deg * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(p.x * c - p.y * s), (float)(p.x * s + p.y * c), p.z);
        }

        /// <summary>A local point of this transform in world space: scale, then turn about z, then move.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + Turn(new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z), localEulerAngles.z);
            return parent_ == null ? q : parent_.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 q = (parent_ == null ? w : parent_.InverseTransformPoint(w)) - localPosition;
            q = Turn(q, -localEulerAngles.z);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.TransformPoint(localPosition);
            set => localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent_ == null ? Vector3.one : parent_.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed without wrapping, while Unity reports eulerAngles within 0 to 360.
            get => parent_ == null ? localEulerAngles : localEulerAngles + parent_.eulerAngles;
            set => localEulerAngles = parent_ == null ? value : value - parent_.eulerAngles;
        }

        public void Rotate(Vector3 euler) => localEulerAngles += euler;

        internal override Component Clone()
        {
            var t = (Transform)base.Clone();
            t.children = new List<Transform>();
            return t;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonCopied] internal bool started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.InvokeRepeating(this, methodName, time, repeatRate);

        internal override Component Clone()
        {
            var m = (MonoBehaviour)base.Clone();
            m.started = false;
            return m;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public class YieldInstruction { }

    /// <summary>Holds a coroutine for this many seconds of scaled time.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
