using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 flames in front, skill 2 a shot after the wind-up, skill 3 the armour form
    /// whose own attack strikes.</summary>
    static void Itachhii(Prefabs p)
    {
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f);
        p.Set("skil1", p.Blast("cau", 2, 1.5f, 1));
        p.Set("skil2", p.Shot("cau"));
    }
}
