using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a dashing punch, skill 2 a ground-breaking blow at her feet, skill 3 a
    /// summoned slug that spits a shot.</summary>
    static void Sakuraa(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau");
        p.Set("skil2", p.Blast("cau", 5, 2, 0.6f));
        p.Set("skil3", p.Summon(1.5f, 1.5f));
    }
}
