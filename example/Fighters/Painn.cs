using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a pushing clip, skill 2 a shot, skill 3 (still and unhurt for 6 s) three
    /// thrown rocks, then a summoned beast that spits a shot, then a wolf that runs at the foe.</summary>
    static void Painn(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau", w: 1, h: 1);
        p.Set("skil2", p.Shot("cau"));
        p.Set("rock", p.Shot("cau", 10));
        p.Set("Maskk", p.Summon(1.5f, 1.5f));
        p.Set("Wofl", p.Zone<creepDuoi>("cau", 1.5f, 1, c => { c.ten = p.owner; c.speed = 8; }));
    }
}
