/*
 * Builds each scene's objects in code from a scene name. Build picks a builder, and each builder
 * makes a fresh canvas, adds the scene's scripts on new game objects, fills their inspector fields
 * (mostly scene names and child objects) and adds Btn buttons that carry a target script and a
 * call name. The static canvas field is shared state: Ui and Button put objects under the latest
 * canvas, so every builder runs NewCanvas first, either directly or through Arena. Fighters,
 * Enemies, Allies and Controls are parallel tables, where index i is the same fighter and the one
 * labelled on button con(i+1).
 */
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

    /// <summary>Each fighter as a computer opponent, in the same order.</summary>
    public static readonly string[] Enemies =
    {
        "DanzEne", "DiedaEne", "Gaaraa2En", "HashiramaEne", "HidaEne", "Itachi2E", "JiraiyaaEne", "KakashiiEne",
        "KakuzuEne", "KisamEne", "KoNaEn", "MadaraEne", "MinatEne", "Nagat2Ene", "NarutoEne", "OrochimEne", "PainnEn",
        "SakurraEne", "SasoriEn", "Sasuk2", "ShiS2e", "TobiwaEnem", "TobiramaEm", "Tsunaddenee", "rdHokagEne", "zaBuEne",
    };

    /// <summary>Each fighter as a computer ally, in the same order.</summary>
    public static readonly string[] Allies =
    {
        "DanzPlaa", "DieDaPla", "GaraPla", "HashiramPla", "HidanPlla", "ItachiiiPla", "JiraiyayPla", "KakashiiPla",
        "KakuzuPlaa", "KisamPla", "KoNaPla", "MadarPla", "MinatPlaa", "NagatPla", "NaruPla", "OrochimPla", "Painpl",
        "SakuuraPla", "SasorPla", "SasukePlaa", "ShisuPlaa", "TobiWaPla", "TobiRamaplaa", "TsunaddpLa", "rdHokagPla", "zaBuPla",
    };

    /// <summary>Each fighter's control, in the same order.</summary>
    public static readonly string[] Controls =
    {
        "DanzooControll", "DiedaControll", "GaaraControll", "HashiControll", "Hidancontroll", "Itachicontroll",
        "JiraiyaControll", "KakashiControll", "KakuzControll", "KisameControll", "KonanControl", "MadaraControll",
        "MinatoControll", "NagatoControll", "NarutoControll", "OrochimaControll", "PainControl", "SakurControll",
        "SasoriControll", "SasukeControll", "ShisuiControll", "TobiControl", "TobiramControll", "TsunadeControll",
        "rdHokageControll", "ZabuzaControll",
    };

    /// <summary>The adventure's 20 opponent slots, as Adv1..Adv11 of SelecImp name them.</summary>
    public static readonly string[] Opponents =
    {
        "SakurraEne", "Tsunaddenee", "Sasuk2", "Itachi2E", "rdHokagEne", "KakashiiEne", "Gaaraa2En", "zaBuEne",
        "KisamEne", "OrochimEne", "Nagat2Ene", "KakuzuEne", "HidaEne", "DiedaEne", "SasoriEn", "KoNaEn", "PainnEn",
        "TobiwaEnem", "MadaraEne", "HashiramaEne",
    };

    /// <summary>
    /// Names are matched exactly, case included; an unknown name builds nothing and only prints a
    /// line.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu": Menu(); break;
            case "Mode": Mode(); break;
            case "Map": Map(); break;
            case "Choose": Choose(); break;
            case "Adventure": Adventure(); break;
            case "Choose2": Choose2(); break;
            case "Match2v2": Match2v2(); break;
            default: Console.WriteLine("no scene " + scene); break;
        }
    }

    /// <summary>
    /// Ui falls back to this canvas when no parent is given. It is null until the first NewCanvas,
    /// so such a call before then throws a NullReferenceException. It is never cleared.
    /// </summary>
    static GameObject canvas;

    /// <summary>
    /// Each script gets its own new game object, named as asked, at the root and not under the
    /// canvas; the new() constraint is the one AddComponent&lt;T&gt; requires.
    /// </summary>
    static T Script<T>(string name) where T : MonoBehaviour, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The parent is set before the active flag. An object built inactive therefore also hides
    /// every child added to it later.
    /// </summary>
    static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent((parent ?? canvas).transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The button's object is named after call, so a name such as "con1" repeats across the four
    /// panels of Choose2.
    /// </summary>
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
        Button(Script<admmobb>("addd"), "an");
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
        // Range(1, 11) yields 1 to 11, so the buttons are Adv1 to Adv11, all inactive and all
        // targeting bangIm; ToArray creates them once, here, in that order.
        t.but = Enumerable.Range(1, 11).Select(i => Button(b, "Adv" + i, active: false).gameObject).ToArray();
    }

    static void Choose()
    {
        NewCanvas();
        var c = Script<chose2Pa1>("chose2Pa1");
        // Button i is labelled Fighters[i - 1]: con1 gets "Danzoz" and con26 gets "zaBu".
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

    /// <summary>A place in the match, such as a spawn point.</summary>
    static Transform Point(string name, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        return g.transform;
    }

    static void Solid(string name, string tag, int layer, float x, float y, float w, float h)
    {
        // Only a BoxCollider2D is added, with no Rigidbody2D, so the object is a fixed solid for
        // moving bodies. Its size is the full width and height centred on the position.
        var g = new GameObject(name) { tag = tag, layer = layer };
        g.transform.position = new Vector3(x, y);
        g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
    }

    /// <summary>What both match scenes hold: ground and walls, each side's health and bar, the
    /// pause menu, the start sign, the exit, the camera and the GUI button.</summary>
    static thoatTroLai Arena()
    {
        NewCanvas();
        // The ground is 60 wide and 2 tall around y = -6, so its top face is at y = -5. Only the
        // ground takes Prefabs.GroundLayer; the walls stay on layer 0.
        Solid("ground", "ground", Prefabs.GroundLayer, 0, -6, 60, 2);
        // Each wall is 2 wide at x = -16 or 16, which puts the inner faces at -15 and 15. Each is
        // 30 tall around y = 5, covering y = -10 to 20.
        Solid("wallL", "wall", 0, -16, 5, 2, 30);
        Solid("wallR", "wall", 0, 16, 5, 2, 30);
        var hp = Script<HealthPla>("HealthPla");
        hp.mauMax = 10;
        hp.thanh = Ui("barPla").AddComponent<Image>();
        var he = Script<HealthEne>("HealthEne");
        he.mauMax = 10;
        he.thanh = Ui("barEne").AddComponent<Image>();
        var pause = Script<Paume>("Paume");
        pause.menuCho = "Menu";
        // Dung sits at canvas level, outside pauMe, so it stays visible while pauMe is hidden.
        Button(pause, "Dung");
        // pauMe is built inactive before its buttons, so Tieppp, Ve and both audio buttons are
        // hidden along with it.
        pause.pauMe = Ui("pauMe", active: false);
        Button(pause, "Tieppp", pause.pauMe);
        Button(pause, "Ve", pause.pauMe);
        var on = Button(pause, "AudiON", pause.pauMe);
        var off = Button(pause, "AudiOff", pause.pauMe);
        pause.nu1 = on.gameObject;
        pause.nut2 = off.gameObject;
        // on.show and off.hide are one shared array holding off, and the next line makes on.hide
        // and off.show one array holding on. The two buttons' lists therefore mirror each other.
        on.show = off.hide = new[] { off.gameObject };
        on.hide = off.show = new[] { on.gameObject };
        Script<GameMana>("GameMana").dem = Ui("dem", active: false);
        var exit = Script<thoatTroLai>("thoatTroLai");
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        var scale = cam.AddComponent<cameraScale>();
        scale.width = 16;
        scale.height = 9;
        Script<VDgui>("VDgui").text = new Texture2D { name = "but1" };
        // The exit script is returned so that Results can put its Thoat button inside the hidden
        // thoat panel.
        return exit;
    }

    /// <summary>The win, lose and draw panels, and the exit panel with its button, all hidden
    /// until the result scripts show them.</summary>
    static (GameObject, GameObject, GameObject, GameObject) Results(thoatTroLai exit)
    {
        var panels = new[] { "win", "lose", "draw", "thoat" }.Select(n => Ui(n, active: false)).ToArray();
        Button(exit, "Thoat", panels[3]);
        return (panels[0], panels[1], panels[2], panels[3]);
    }

    static void Adventure()
    {
        var exit = Arena();
        var s = Script<SelecImp>("SelecImp");
        // The points are at (-6, -3) and (6, -3): mirrored about x = 0 and 2 above the ground's
        // top at y = -5.
        s.cekk = Point("cekk", -6, -3);
        s.check = Point("check", 6, -3);
        s.pla = Fighters.Select(f => Prefabs.Fighter(f, true)).ToArray();
        s.contr = Controls.Select(Prefabs.Control).ToArray();
        // pla and contr have 26 entries, index for index, but ene has the 20 entries of Opponents.
        // An index into ene therefore names a different fighter than in pla: ene[0] is
        // "SakurraEne" while pla[0] is "Danzoz".
        s.ene = Opponents.Select(f => Prefabs.Fighter(f, false)).ToArray();
        var r = Script<ResulImpos>("ResulImpos");
        (r.win, r.lose, r.draw, r.thoat) = Results(exit);
    }

    /// <summary>The 2-versus-2 choice: the fighter, the ally, then the two opponents, a panel
    /// each; each choice shows the next panel, and the last shows the start.</summary>
    static void Choose2()
    {
        NewCanvas();
        var m = Script<MenuMode>("MenuMode");
        m.c2 = "Match2v2";
        m.ve = "Mode";
        Button(m, "VEE");
        // start is built inactive and holds the VS2 button, while VEE stays at canvas level and is
        // always shown.
        var start = Ui("start", active: false);
        Button(m, "VS2", start, label: "start");
        MonoBehaviour[] choosers = { Script<chose2Pa1>("chose2Pa1"), Script<chose2Pla11>("chose2Pla11"), Script<chose2Pla2>("chose2Pla2"), Script<chose2Pla22>("chose2Pla22") };
        string[] who = { "fighter", "ally", "opponent", "opponent2" };
        var next = start;
        // Panels are built last to first so each panel's buttons can point at the panel after it.
        // Opponent2's buttons show start, opponent's show opponent2, ally's show opponent and
        // fighter's show ally. Only the fighter panel (c = 0) starts active, and both opponent
        // panels take their labels from Enemies.
        for (int c = 3; c >= 0; c--)
        {
            var panel = Ui(who[c], active: c == 0);
            var names = c < 2 ? Fighters : Enemies;
            for (int i = 1; i <= 26; i++)
            {
                var b = Button(choosers[c], "con" + i, panel, label: names[i - 1]);
                b.hide = new[] { panel };
                b.show = new[] { next };
            }
            next = panel;
        }
    }

    static void Match2v2()
    {
        var exit = Arena();
        var s = Script<SelectPla2v2>("SelectPla2v2");
        s.plaa = Point("plaa", -6, -3);
        s.enee = Point("enee", 6, -3);
        s.pla = Fighters.Select(f => Prefabs.Fighter(f, true)).ToArray();
        s.contr = Controls.Select(Prefabs.Control).ToArray();
        s.pla2 = Allies.Select(f => Prefabs.Fighter(f, true)).ToArray();
        // ene and ene2 are the same array object, so a change through one field is seen through
        // the other.
        s.ene = s.ene2 = Enemies.Select(f => Prefabs.Fighter(f, false)).ToArray();
        var r = Script<ResultMenuFight>("ResultMenuFight");
        (r.win, r.lose, r.draw, r.thoat) = Results(exit);
    }
}
