using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a strike clip (and, in the armour, the armour's blade skil1), skill 2 a
    /// volley of four shots, skill 3 the armour (Giap, Giaapp for the computer) that strikes
    /// through the attack.</summary>
    static void ShiS(Prefabs p)
    {
        p.Scale(2.5f, 2.5f);
        p.Hitbox(p.root, "skil1", "cau");
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f, x: 0.6f, w: 1, h: 1.2f);
        p.Blade("skil1", 0.8f, 1.2f, 1.4f);
        p.Set("skil2", p.Shot("cau", 14));
    }
}
