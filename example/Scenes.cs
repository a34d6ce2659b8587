using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene's objects, built in code as a scene file would hold them, with plain inspector values.
/// </summary>
public static partial class Scenes
{
    /// <summary>The fighters in the order of the choosers' con1..con26.</summary>
    public static readonly string[] Fighters =
    {
        "Danzoz", "Diedara", "Gaaraa", "Hashi", "Hidan1", "Itachhii", "Jiraiyya", "Kakashii", "Kakuz", "Kisam",
        "KoNaN", "Madar", "Minatoo", "Nagat", "Narutoo", "Orochim", "Painn", "Sakuraa", "Sasori", "Sasukke",
        "ShiS", "Tobi", "Tobiram", "Tsunadde", "rdHokage", "zaBu",
    };

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu": Menu(); break;
            case "Mode": Mode(); break;
            case "Map": Map(); break;
            case "Choose": Choose(); break;
            default: Console.WriteLine("no scene " + scene); break;
        }
    }

    static GameObject canvas;

    static T Script<T>(string name) where T : MonoBehaviour, new() => new GameObject(name).AddComponent<T>();

    static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent((parent ?? canvas).transform);
        g.SetActive(active);
        return g;
    }

    static Btn Button(MonoBehaviour target, string call, GameObject parent = null, bool active = true, string label = null)
    {
        var b = Ui(call, parent, active).AddComponent<Btn>();
        b.target = target;
        b.call = call;
        b.label = label;
        return b;
    }

    static void NewCanvas() => canvas = new GameObject("Canvas");

    static void Menu()
    {
        NewCanvas();
        var m = Script<Mainn>("Mainn");
        m.ten1 = "Map";
        m.ten2 = "Mode";
        foreach (var call in new[] { "Adva", "Fightt", "More", "Ratee", "Quitt", "Dele" }) Button(m, call);
        Script<QCfull>("QCfull").vee = "Menu";
        Script<admmobb>("addd");
    }

    static void Mode()
    {
        NewCanvas();
        var m = Script<MenuMode>("MenuMode");
        m.c1 = "Map";
        m.c2 = "Choose2";
        m.ve = "Menu";
        foreach (var call in new[] { "VS1", "VS2", "VEE" }) Button(m, call);
    }

    static void Map()
    {
        NewCanvas();
        var b = Script<bangIm>("bangIm");
        b.ten = "Choose";
        b.Tro = "Menu";
        Button(b, "Vee");
        var t = Script<TienLennn>("TienLennn");
        t.but = Enumerable.Range(1, 11).Select(i => Button(b, "Adv" + i, active: false).gameObject).ToArray();
    }

    static void Choose()
    {
        NewCanvas();
        var c = Script<chose2Pa1>("chose2Pa1");
        for (int i = 1; i <= 26; i++) Button(c, "con" + i, label: Fighters[i - 1]);
        var boss = Script<chonBoss>("chonBoss");
        boss.anh = Enumerable.Range(1, 11).Select(i => new Sprite { name = "stage" + i }).ToArray();
        boss.im = Ui("Boss").AddComponent<Image>();
        var m = Script<MenuMode>("MenuMode");
        m.c1 = "Adventure";
        m.ve = "Map";
        Button(m, "VS1", label: "start");
        Button(m, "VEE");
    }
}
