using System;
using System.IO;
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
        Game.Start(prefs);
    }

    public void Dispose() => File.Delete(prefs);

    protected static void Press(params string[] calls)
    {
        foreach (var c in calls) Assert.True(Game.Press(c), "no button " + c + " in " + Engine.SceneName);
    }
}
