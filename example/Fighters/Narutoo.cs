using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a shot, skill 2 a charging ball, skill 3 the armour form that strikes,
    /// charges and throws a bomb.</summary>
    static void Narutoo(Prefabs p)
    {
        p.Hitbox(p.root, "skil2", "cau");
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        giap.AddComponent<KyuuBi>();
        p.Hitbox(giap, "attack", "danh", 0.3f);
        p.Hitbox(giap, "Rasen", "cau", 0.5f);
        p.Set("skil1", p.Shot("cau"));
        p.Set("bom", p.Zone<bomo>(null, 1, 1, b => { b.cho = 1; b.no = p.Blast("cau", 3, 3); }));
    }
}
