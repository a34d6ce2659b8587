// Stand-in for the Unity engine (UnityEngine): time, logging, saved preferences, animator, audio,
// camera, application, immediate-mode GUI and plain assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float time => (float)Engine.time;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>Lines are drawn only in the editor's scene view: nothing to do here.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Saved integers, kept in the file that the host names (Engine.PrefsFile).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            ints.Clear();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) ints[line.Substring(0, eq)] = v;
                }
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) { ints[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() { ints.Clear(); Save(); }
        /// <summary>Every saved key and value, for the host to show.</summary>
        public static IReadOnlyDictionary<string, int> All => ints;
    }

    public class RuntimeAnimatorController : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    /// <summary>Records what the scripts set and play. What a clip would animate is given by
    /// Bind: while a bool is set, or for some seconds after a trigger or a played state, the
    /// bound object is shown, unless an overriding state holds. A bool clip with a length loops:
    /// while the bool holds, its object is shown anew each cycle.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        HashSet<string> triggers = new HashSet<string>();
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The state last played.</summary>
        public string state { get; private set; }
        string[] clips = new string[0];
        GameObject[] shows = new GameObject[0];
        float[] lengths = new float[0];
        double[] until = new double[0];
        double[] cycleEnd = new double[0];
        string[] over = new string[0];

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetTrigger(string name) { triggers.Add(name); Run(name); }
        public bool IsTriggered(string name) => triggers.Contains(name);
        public void Play(string stateName) { state = stateName; Run(stateName); }

        /// <summary>Shows target while the bool clip is set (hidden for a frame as each cycle of
        /// seconds ends, when seconds are given), or for seconds after the trigger or state clip
        /// starts.</summary>
        public void Bind(string clip, GameObject target, float seconds = 0)
        {
            clips = clips.Append(clip).ToArray();
            shows = shows.Append(target).ToArray();
            lengths = lengths.Append(seconds).ToArray();
            until = until.Append(0).ToArray();
            cycleEnd = cycleEnd.Append(0).ToArray();
        }

        /// <summary>While any of these bools is set (a death or hurt state), that state's clip
        /// plays instead, and no bound object is shown.</summary>
        public void Overriding(params string[] bools) => over = bools;

        void Run(string clip)
        {
            for (int i = 0; i < clips.Length; i++)
                if (clips[i] == clip) until[i] = Engine.time + lengths[i];
        }

        internal void Evaluate()
        {
            bool held = over.Any(GetBool);
            for (int i = 0; i < clips.Length; i++)
            {
                if (!shows[i]) continue;
                bool on = GetBool(clips[i]);
                if (on && lengths[i] > 0)
                {
                    if (!shows[i].activeSelf) cycleEnd[i] = Engine.time + lengths[i];
                    else if (cycleEnd[i] <= Engine.time) on = false;
                }
                shows[i].SetActive(!held && (on || until[i] > Engine.time));
            }
        }

        internal override Component Clone()
        {
            var a = (Animator)base.Clone();
            a.bools = new Dictionary<string, bool>(bools);
            a.floats = new Dictionary<string, float>(floats);
            a.triggers = new HashSet<string>(triggers);
            return a;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How many times Play was called.</summary>
        public int plays;
        public void Play() => plays++;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitAsked = true;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    /// <summary>Immediate-mode buttons: a button drawn in OnGUI answers true in the frame that a
    /// click (Engine.Click) falls inside it.</summary>
    public static class GUI
    {
        internal static Vector2? click;
        public static bool Button(Rect position, Texture image) =>
            click is Vector2 p && position.Contains(p);
    }
}
