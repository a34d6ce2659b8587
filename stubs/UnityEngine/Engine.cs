// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, invokes, deferred
// destruction and scene loading. Engine is what a host calls to drive the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, MethodInfo method, double next, float rate)> invokes =
            new List<(MonoBehaviour, MethodInfo, double, float)>();
        static readonly Dictionary<Object, double> doomed = new Dictionary<Object, double>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static string pendingScene;
        internal static double time;

        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> BuildScene;
        public static string SceneName { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitAsked { get; internal set; }
        /// <summary>The file that keeps PlayerPrefs between runs.</summary>
        public static string PrefsFile { set => PlayerPrefs.Open(value); }

        /// <summary>Every object of the running scene, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>The active objects, read as they stand: a loop that changes the scene takes a copy.</summary>
        internal static IEnumerable<GameObject> Active() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

        internal static void Add(GameObject go)
        {
            foreach (var t in go.transform.Descendants())
                if (!objects.Contains(t.gameObject)) objects.Add(t.gameObject);
        }

        /// <summary>Takes go and its children out of the running scene: Instantiate copies them in.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.transform.Descendants()) { objects.Remove(t.gameObject); t.gameObject.prefab = true; }
            return go;
        }

        /// <summary>Drops every object not kept and builds the named scene at once.</summary>
        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (var go in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Remove(go);
            SceneName = scene;
            BuildScene?.Invoke(scene);
        }

        /// <summary>A click at this screen point, seen by the GUI buttons of the next frame.</summary>
        public static void Click(float x, float y) => GUI.click = new Vector2(x, y);

        /// <summary>A fresh start: every object, kept or not, and all timers go; time runs again.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Remove(go);
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            pendingScene = null;
            QuitAsked = false;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        internal static void LoadAtEndOfFrame(string scene) => pendingScene = scene;

        /// <summary>One frame of dt seconds: Start where due, physics, Update, coroutines and
        /// invokes, animation, OnGUI, then destruction and scene loading.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Time.frameCount++;
            var scripts = Scripts();
            foreach (var mb in scripts)
                if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
            Physics2D.Step(Time.deltaTime);
            foreach (var mb in scripts) if (mb.started && Runs(mb)) Call(mb, "Update");
            RunCoroutines();
            RunInvokes();
            foreach (var a in Active().SelectMany(g => g.components).OfType<Animator>().ToList()) a.Evaluate();
            foreach (var mb in Scripts()) if (mb.started && Runs(mb)) Call(mb, "OnGUI");
            GUI.click = null;
            foreach (var d in doomed.Where(d => d.Value <= time).ToList())
            {
                doomed.Remove(d.Key);
                if (d.Key is GameObject g) Remove(g);
                else if (d.Key is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            if (pendingScene != null) Load(pendingScene);
        }

        static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Runs(MonoBehaviour mb) => mb.enabled && !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy;

        static void Remove(GameObject go)
        {
            foreach (var t in go.transform.Descendants().ToList())
            {
                objects.Remove(t.gameObject);
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components)
                {
                    if (c is MonoBehaviour mb && mb.started) Call(mb, "OnDestroy");
                    c.destroyed = true;
                }
            }
            go.transform.parent_?.children.Remove(go.transform);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            double at = time + t;
            doomed[obj] = doomed.TryGetValue(obj, out var was) ? Math.Min(was, at) : at;
        }

        internal static MethodInfo Method(Type type, string name, Type arg = null)
        {
            if (methods.TryGetValue((type, name, arg), out var m)) return m;
            var args = arg == null ? Type.EmptyTypes : new[] { arg };
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            return methods[(type, name, arg)] = m;
        }

        /// <summary>Calls a script's message or method by name, with one argument or none; an
        /// exception is printed and the frame goes on, as in the engine.</summary>
        public static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name, arg?.GetType());
            if (m == null) return;
            try { m.Invoke(mb, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(mb, e.InnerException); }
        }

        internal static void Report(MonoBehaviour mb, Exception e) =>
            Console.Error.WriteLine($"{e.GetType().Name} in {mb.GetType().Name} ({mb.gameObject.name}): {e.Message}");

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield: WaitForSeconds holds it in scaled time,
        /// a nested IEnumerator runs inside it, anything else resumes it next frame.</summary>
        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(c.owner, e); break; }
                if (!more) { c.stack.Pop(); continue; }
                c.frame = Time.frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w: c.resumeAt = time + w.seconds; return;
                    case IEnumerator e: c.stack.Push(e); continue;
                    default: c.resumeAt = time; return;
                }
            }
            c.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (!c.owner.gameObject || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.frame != Time.frameCount && time >= c.resumeAt - 1e-6) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string name, float delay, float rate) =>
            invokes.Add((owner, Method(owner.GetType(), name), time + delay, rate));

        /// <summary>Invokes go on while their object is inactive, and end when it is destroyed.</summary>
        static void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var v = invokes[i];
                if (!v.owner.gameObject) { invokes.RemoveAt(i--); continue; }
                if (time < v.next - 1e-6) continue;
                invokes[i] = (v.owner, v.method, v.next + v.rate, v.rate);
                try { v.method.Invoke(v.owner, null); }
                catch (TargetInvocationException e) { Report(v.owner, e.InnerException); }
            }
        }
    }
}
