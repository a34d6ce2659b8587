using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the fighters' prefabs from their scripts' own fields, as a prefab file would hold them:
/// a child for each Transform field, an object for each GameObject field that the script
/// instantiates (harmless and gone in a second), and plain inspector values; what a fighter's
/// animation clips show (the attack's hit box, a form's armour) is bound to its Animator. Then
/// the fighter's method in Fighters/ makes its skill objects and parts, with the helpers below.
/// </summary>
public partial class Prefabs
{
    public const int GroundLayer = 8, PlaLayer = 9, EneLayer = 10;

    /// <summary>Plain inspector values, by field name.</summary>
    static readonly Dictionary<string, float> values = new Dictionary<string, float>
    {
        ["speed"] = 10, ["jumpHigh"] = 12, ["MaxAttTimer"] = 0.3f, ["max1"] = 3, ["max2"] = 5, ["max3"] = 12,
        ["hu1"] = 0.3f, ["hu2"] = 0.5f, ["mauMax"] = 10,
    };

    /// <summary>Where a Transform field stands on the fighter, in its own units (the body is
    /// 0.5 by 1): the feet under it, the sight line ahead, spawn points in front.</summary>
    static Vector3 Place(string field) => field switch
    {
        "cek" => new Vector3(0, -0.5f),
        "stat" => Vector3.zero,
        "endd" => new Vector3(6, 0),
        "attt" => new Vector3(0.6f, 0),
        _ => new Vector3(0.5f, 0),
    };

    /// <summary>GameObject fields that the scripts fill in themselves at Start.</summary>
    static readonly string[] found = { "plaa", "Chu", "oper", "ten" };

    public readonly GameObject root;
    /// <summary>"" for the player side, "1" for the enemy side: the suffix of the tags that hurt the other side.</summary>
    public readonly string side;
    /// <summary>The name the fighter has in the scene, where skill objects look for it.</summary>
    public readonly string owner;
    readonly MonoBehaviour script;

    Prefabs(Type type, bool playerSide)
    {
        side = playerSide ? "" : "1";
        root = new GameObject(type.Name) { tag = playerSide ? "pla" : "ene", layer = playerSide ? PlaLayer : EneLayer };
        owner = root.name + "(Clone)";
        root.transform.localScale = new Vector3(2.8f, 2.9f, 1);
        root.AddComponent<Rigidbody2D>().gravityScale = 3;
        root.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        root.AddComponent<Animator>().Overriding("chet", "hurt");
        root.AddComponent<AudioSource>();
        script = (MonoBehaviour)root.AddComponent(type);
    }

    /// <summary>A played fighter, an ally (player side) or an opponent, ready for Instantiate.</summary>
    public static GameObject Fighter(string scriptName, bool playerSide)
    {
        var type = typeof(HealthPla).Assembly.GetType(scriptName);
        var p = new Prefabs(type, playerSide);
        p.Hitbox(p.root, "att", "danh");
        foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.FieldType == typeof(Transform)) f.SetValue(p.script, p.Child(f.Name, Place(f.Name)).transform);
            else if (f.FieldType == typeof(GameObject) && !found.Contains(f.Name)) f.SetValue(p.script, p.Blast(null, 1, 1, 1));
            else if (f.FieldType == typeof(LayerMask)) f.SetValue(p.script, (LayerMask)(1 << (f.Name == "las" ? GroundLayer : playerSide ? EneLayer : PlaLayer)));
            else if (f.FieldType == typeof(float) && values.TryGetValue(f.Name, out float v)) f.SetValue(p.script, v);
            else if (f.FieldType == typeof(RuntimeAnimatorController[])) f.SetValue(p.script, new[] { new RuntimeAnimatorController { name = "base" }, new RuntimeAnimatorController { name = "form" } });
        }
        if (Skills.TryGetValue(scriptName, out var special)) special(p);
        return Engine.Prefab(p.root);
    }

    /// <summary>The script's class name, such as Narutoo, NarutoEne or NaruPla.</summary>
    public string Script => script.GetType().Name;

    /// <summary>Whether the script has this public field.</summary>
    public bool Has(string field) => script.GetType().GetField(field) != null;

    /// <summary>The value of a field of the fighter's script, such as a child Transform.</summary>
    public object Get(string field) => script.GetType().GetField(field).GetValue(script);

    /// <summary>Sets a field of the fighter's script.</summary>
    public void Set(string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    /// <summary>The scale that the fighter's scripts turn it to, where it isn't the plain 2.8 by
    /// 2.9; the body keeps a fighter's size (1.4 by 2.9), with the feet at its foot.</summary>
    public void Scale(float x, float y)
    {
        root.transform.localScale = new Vector3(x, y, 1);
        root.GetComponent<BoxCollider2D>().size = new Vector2(1.4f / x, 2.9f / y);
        ((Transform)Get("cek")).localPosition = new Vector3(0, -1.45f / y);
    }

    public GameObject Child(string name, Vector3 at, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent((parent ?? root).transform);
        g.transform.localPosition = at;
        g.transform.localScale = Vector3.one;
        g.SetActive(active);
        if (g.transform.parent.gameObject.isPrefab) Engine.Prefab(g);
        return g;
    }

    /// <summary>A hit box in front of the body (x ahead, w by h), tagged for the other side, shown
    /// while the clip plays: anew each cycle of seconds while a bool holds, or for seconds after a
    /// trigger or state.</summary>
    public GameObject Hitbox(GameObject holder, string clip, string tag, float seconds = 0.5f, float x = 0.4f, float w = 0.5f, float h = 0.8f)
    {
        var b = Trigger(Child(tag + "Box", new Vector3(x, 0), holder, false), tag, w, h);
        (holder.GetComponent<Animator>() ?? holder.AddComponent<Animator>()).Bind(clip, b, seconds);
        return b;
    }

    /// <summary>A hidden hit box x ahead that the script itself shows, such as a blade, set into
    /// the field.</summary>
    public GameObject Blade(string field, float x, float w, float h, string tag = "cau")
    {
        var b = Trigger(Child(field, new Vector3(x, 0), active: false), tag, w, h);
        Set(field, b);
        return b;
    }

    GameObject Trigger(GameObject g, string tag, float w, float h)
    {
        g.tag = tag + side;
        var c = g.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(w, h);
        return g;
    }

    /// <summary>A child object (armour, mask, shadow...) that a clip of the fighter shows.</summary>
    public GameObject Part(string field, string clip, float seconds = 0)
    {
        var g = Child(field, Vector3.zero, active: false);
        g.AddComponent<Animator>();
        root.GetComponent<Animator>().Bind(clip, g, seconds);
        Set(field, g);
        return g;
    }

    /// <summary>A skill object: a trigger of size w by h, tagged for the other side (or harmless
    /// with no tag), with a body that gravity leaves alone.</summary>
    public GameObject Zone(string tag, float w, float h, string name = null)
    {
        var g = new GameObject(name ?? tag ?? "bomb") { tag = tag == null ? "Untagged" : tag + side };
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        var c = g.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(w, h);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        return Engine.Prefab(g);
    }

    /// <summary>A skill object carrying one of the project's skill scripts.</summary>
    public GameObject Zone<T>(string tag, float w, float h, Action<T> set) where T : MonoBehaviour, new()
    {
        var g = Zone(tag, w, h, typeof(T).Name);
        set(g.AddComponent<T>());
        return g;
    }

    /// <summary>A zone that stays seconds, turned to its owner's facing (JuBiBi).</summary>
    public GameObject Blast(string tag, float w, float h, float seconds = 0.5f) =>
        Zone<JuBiBi>(tag, w, h, j => { j.chet = seconds; j.ten = owner; });

    /// <summary>A shot launched the way its owner faces (PaperBull).</summary>
    public GameObject Shot(string tag, float speed = 12, float jump = 0, float delay = 0) =>
        Zone<PaperBull>(tag, 1, 1, b => { b.ten = owner; b.speed = speed; b.jump = jump; b.de = delay; });

    /// <summary>A summoned shooter (MonsterBa) that fires one shot from in front after half a
    /// second, and goes.</summary>
    public GameObject Summon(float w, float h)
    {
        var m = Zone<MonsterBa>(null, w, h, s => { s.ten = owner; s.delay = 0.5f; s.dan = Shot("cau"); });
        m.GetComponent<MonsterBa>().bann = Child("bann", new Vector3(0.5f, 0), m).transform;
        return m;
    }

    /// <summary>A solid body that falls with this gravity and lands (FallSky): 1.5 s after it
    /// appears it bursts into expo.</summary>
    public GameObject Falling(string tag, float w, float h, float gravity, GameObject expo)
    {
        var g = Zone<FallSky>(tag, w, h, f => f.expo = expo);
        g.GetComponent<Rigidbody2D>().gravityScale = gravity;
        g.GetComponent<BoxCollider2D>().isTrigger = false;
        return g;
    }

    /// <summary>The control prefab: its script, and under Chan a button for each public method
    /// that the control declares; skill N's button stands inside bN, which the control shows only
    /// while the skill is ready.</summary>
    public static GameObject Control(string scriptName)
    {
        var type = typeof(HealthPla).Assembly.GetType(scriptName);
        var root = new GameObject(scriptName);
        var script = (MonoBehaviour)root.AddComponent(type);
        var canvas = new GameObject("Canvas");
        canvas.transform.SetParent(root.transform);
        GameObject Ui(string name, GameObject parent)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform);
            return g;
        }
        var chan = Ui("Chan", canvas);
        type.GetField("Chan").SetValue(script, chan);
        foreach (var m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m.GetParameters().Length == 0))
        {
            var holder = chan;
            if (char.IsDigit(m.Name[^1]))
            {
                holder = Ui("b" + m.Name[^1], chan);
                holder.SetActive(false);
                type.GetField(holder.name).SetValue(script, holder);
            }
            var b = Ui(m.Name, holder).AddComponent<Btn>();
            b.target = script;
            b.call = m.Name;
        }
        return Engine.Prefab(root);
    }
}
