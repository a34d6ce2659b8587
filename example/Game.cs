using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button of a scene: what its onClick holds, the script method it calls and the objects it
/// shows or hides.
/// </summary>
public class Btn : MonoBehaviour
{
    public MonoBehaviour target;
    public string call;
    public string label;
    public GameObject[] show = new GameObject[0];
    public GameObject[] hide = new GameObject[0];

    public void Press()
    {
        Engine.Call(target, call);
        foreach (var g in show) g.SetActive(true);
        foreach (var g in hide) g.SetActive(false);
    }
}

/// <summary>
/// The host's side of the engine for a player: starts in the main menu, presses buttons by the
/// name of the method they call, runs frames and tells what the scene shows.
/// </summary>
public static class Game
{
    public const float Frame = 1f / 60;

    /// <summary>A fresh start in the main menu, with progress saved in prefsFile.</summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset();
        Engine.PrefsFile = prefsFile;
        Engine.BuildScene = Scenes.Build;
        Engine.Load("Menu");
        Step();
    }

    /// <summary>One frame, and one more when it loaded a scene, so the new scene has started.</summary>
    static void Step()
    {
        string scene = Engine.SceneName;
        Engine.Frame(Frame);
        if (Engine.SceneName != scene) Engine.Frame(Frame);
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f && !Engine.QuitAsked; t += Frame) Step();
    }

    /// <summary>Presses the active button whose call is name; false when none is shown.</summary>
    public static bool Press(string name)
    {
        var b = Buttons().FirstOrDefault(x => x.call == name);
        if (b == null) return false;
        b.Press();
        Step();
        return true;
    }

    public static void Click(float x, float y)
    {
        Engine.Click(x, y);
        Step();
    }

    public static IEnumerable<Btn> Buttons() => Active().Select(g => g.GetComponent<Btn>()).Where(b => b != null);

    public static IEnumerable<GameObject> Active() => Engine.Objects.Where(g => g.activeInHierarchy);

    /// <summary>The scene's name, the panels and buttons shown, the saved keys, and in a match
    /// the health of each side and each fighter's place and state.</summary>
    public static string Report()
    {
        var s = new StringBuilder();
        s.AppendLine("scene " + Engine.SceneName);
        var ui = Active().Where(g => g.transform.root.name == "Canvas" && g.transform.parent != null && g.GetComponent<Btn>() == null);
        s.AppendLine("shown: " + string.Join(", ", ui.Select(Describe)));
        s.AppendLine("buttons: " + string.Join(" ", Buttons().Select(b => b.label == null ? b.call : $"{b.call}({b.label})")));
        s.AppendLine("saved: " + string.Join(" ", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => $"{p.Key}={p.Value}")));
        if (UnityEngine.Object.FindObjectOfType<HealthPla>() != null)
            s.AppendLine($"health: pla {HealthPla.Mau:0.00} ene {HealthEne.Mau:0.00}");
        var roots = Active().Where(g => g.transform.parent == null).ToList();
        foreach (var f in roots.Where(g => g.tag == "pla" || g.tag == "ene"))
        {
            var script = f.GetComponents<MonoBehaviour>().FirstOrDefault();
            var flags = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(x => x.FieldType == typeof(bool) && (bool)x.GetValue(script)).Select(x => x.Name);
            var hits = Active().Where(g => g.transform.root == f.transform && g != f && g.GetComponent<BoxCollider2D>() != null).Select(g => g.name);
            s.AppendLine($"{f.tag} {f.name} at {f.transform.position} facing {(f.transform.localScale.x < 0 ? "left" : "right")}: {string.Join(" ", flags)}"
                + (hits.Any() ? " | shows " + string.Join(" ", hits) : ""));
        }
        var skills = roots.Where(g => g.name.EndsWith("(Clone)") && g.tag != "pla" && g.tag != "ene" && !Buttons().Any(b => b.transform.root == g.transform));
        if (skills.Any()) s.AppendLine("objects: " + string.Join(", ", skills.Select(g => $"{g.name} {g.tag} at {g.transform.position}")));
        return s.ToString();
    }

    static string Describe(GameObject g)
    {
        var im = g.GetComponent<Image>();
        if (im == null) return g.name;
        return g.name + (im.sprite != null ? ":" + im.sprite.name : "") + (im.fillAmount < 1 ? $" {im.fillAmount:0%}" : "");
    }
}
