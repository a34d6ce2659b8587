using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a dashing punch, skill 2 a heel drop that breaks the ground at her feet,
    /// skill 3 a summoned slug that spits acid the way she faces.</summary>
    static void Tsunadde(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "box");
        p.Set("skil2", p.Blast("bay", 6, 2));
        p.Set("skil3", p.Summon(2, 1.5f));
    }
}
