using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 throws the scythe, skill 2 a slashing clip, skill 3 the ritual that the
    /// script itself takes out of the other side's health.</summary>
    static void Hidan1(Prefabs p)
    {
        p.Set("skil1", p.Shot("cau"));
        p.Hitbox(p.root, "skil2", "cau", 0.5f);
    }
}
