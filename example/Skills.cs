using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What each fighter's prefab holds beyond the plain parts: the skill objects that its script
/// instantiates, with the project's own skill script where one fits, and the parts and hit boxes
/// that its clips show.
/// </summary>
public partial class Prefabs
{
    static readonly Dictionary<string, Action<Prefabs>> Skills = new Dictionary<string, Action<Prefabs>>
    {
        ["Narutoo"] = p => Naruto(p, "Giap"),
        ["NarutoEne"] = p => Naruto(p, "Giaapp"),
        ["NaruPla"] = p => Naruto(p, "Giaapp"),
    };

    /// <summary>Skill 1 a shot, skill 2 a charging ball, skill 3 the armour form that strikes,
    /// charges and throws a bomb.</summary>
    static void Naruto(Prefabs p, string armour)
    {
        p.Hitbox(p.root, "skil2", "cau");
        var giap = p.Part(armour, "skil3");
        giap.AddComponent<KyuuBi>();
        p.Hitbox(giap, "attack", "danh", 0.3f);
        p.Hitbox(giap, "Rasen", "cau", 0.5f);
        p.Set("skil1", p.Shot("cau"));
        p.Set("bom", p.Zone<bomo>(null, 1, 1, b => { b.cho = 1; b.no = p.Blast("cau", 3, 3); }));
    }
}
