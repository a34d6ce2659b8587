using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What each fighter's prefab holds beyond the plain parts (Fighters/): the skill objects that its
/// scripts instantiate, with the project's own skill script where one fits, and the parts and hit
/// boxes that its clips show. One method serves a fighter's played, opponent and ally scripts.
/// </summary>
public partial class Prefabs
{
    static readonly Action<Prefabs>[] specs =
    {
        Danzoz, Diedara, Gaaraa, Hashi, Hidan1, Itachhii, Jiraiyya, Kakashii, Kakuz, Kisam, KoNaN, Madar, Minatoo,
        Nagat, Narutoo, Orochim, Painn, Sakuraa, Sasori, Sasukke, ShiS, Tobi, Tobiram, Tsunadde, rdHokage, zaBu,
    };

    static readonly Dictionary<string, Action<Prefabs>> Skills = Enumerable.Range(0, specs.Length)
        .SelectMany(i => new[] { Scenes.Fighters[i], Scenes.Enemies[i], Scenes.Allies[i] }.Select(n => (n, s: specs[i])))
        .ToDictionary(x => x.n, x => x.s);
}
