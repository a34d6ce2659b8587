using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a charging strike, skill 2 a clip, skill 3 the armour form: it strikes with
    /// the attack, shoots with skill 1 and shows the skil2 blade with skill 2.</summary>
    static void Sasukke(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau");
        p.Hitbox(p.root, "skil2", "cau");
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f, x: 0.7f, w: 1, h: 1.2f);
        p.Set("skil1", p.Shot("cau"));
        p.Blade("skil2", 0.8f, 1, 1);
    }
}
