using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test in the example's main menu with nothing saved.</summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        File.Delete(prefs);
        UnityEngine.Random.InitState(0);
        Game.Start(prefs);
    }

    public void Dispose() => File.Delete(prefs);

    protected static void Press(params string[] calls)
    {
        foreach (var c in calls) Assert.True(Game.Press(c), "no button " + c + " in " + Engine.SceneName);
    }

    /// <summary>Whether an active object of this name is in the scene.</summary>
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>Presses each button once it is shown, as a player waits for a skill's cooldown.</summary>
    protected static void WhenShown(params string[] calls)
    {
        foreach (var c in calls)
        {
            for (int i = 0; i < 800 && !Game.Buttons().Any(b => b.call == c); i++) Game.Wait(Game.Frame);
            Press(c);
        }
    }

    /// <summary>A standing enemy-side target, made with the match (Match(k, target: true)) as
    /// opponents are, before the fighter's Start looks for them.</summary>
    protected static Target foe;

    /// <summary>The adventure match with fighter k (1-based, as con1..con26) at stage n; stage 0
    /// brings no opponents. Waits until the control has come.</summary>
    protected static GameObject Match(int k, int n = 0, bool target = false)
    {
        PlayerPrefs.SetInt("pla1", k);
        PlayerPrefs.SetInt("sprit", n);
        Engine.Load("Adventure");
        foe = target ? Target.Make("ene", new Vector3(-4, -3.5f)) : null;
        Game.Wait(3);
        return GameObject.FindGameObjectWithTag("pla");
    }

    /// <summary>A hit of the given tag, made by the test, on the target for one frame.</summary>
    protected static void Hit(GameObject target, string tag)
    {
        var h = new GameObject("hit") { tag = tag };
        h.transform.position = target.transform.position;
        h.AddComponent<Rigidbody2D>().gravityScale = 0;
        h.AddComponent<BoxCollider2D>().isTrigger = true;
        Game.Wait(Game.Frame);
        UnityEngine.Object.Destroy(h);
        Game.Wait(Game.Frame);
    }
}
