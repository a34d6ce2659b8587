using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a slash clip, skill 2 a wave running from the feet the way he faces
    /// (creepDuoi), skill 3 nine shots from ban while hits pass him by.</summary>
    static void Tobiram(Prefabs p)
    {
        p.Scale(2.4f, 2.4f);
        p.Hitbox(p.root, "skil1", "cau");
        p.Set("skil2", p.Zone<creepDuoi>("cau", 1.5f, 2, w => { w.ten = p.owner; w.speed = 9; }));
        p.Set("skil3", p.Shot("cau", 14));
    }
}
