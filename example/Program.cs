using System;
using System.Globalization;
using UnityEngine;

// The start: dotnet run --project example [saved-progress file]
// One command a line: a button's method name (Adva, Adv3, con15...), "wait SECONDS" to run
// frames of 1/60 s, "click X Y" for an on-screen GUI button, or "quit".
Game.Start(args.Length > 0 ? args[0] : "saved.prefs");
Console.Write(Game.Report());
string line;
while (!Engine.QuitAsked && (line = Console.ReadLine()) != null)
{
    var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    if (w[0] == "quit") break;
    if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
        Game.Wait(s);
    else if (w[0] == "click" && w.Length == 3)
        Game.Click(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
    else if (!Game.Press(w[0]))
    {
        Console.WriteLine("no button " + w[0]);
        continue;
    }
    Console.Write(Game.Report());
}
