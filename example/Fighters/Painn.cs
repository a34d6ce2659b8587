using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a pushing clip, skill 2 a shot, skill 3 (still and unhurt for 6 s) three
    /// thrown rocks, then a summoned beast that spits a shot, then a wolf that runs at the foe.</summary>
    static void Painn(Prefabs p)
    {
        var push = p.Hitbox(p.root, "skil1", "cau");
        push.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);
        p.Set("skil2", p.Shot("cau"));
        p.Set("rock", p.Shot("cau", 10));
        var beast = p.Zone<MonsterBa>(null, 1.5f, 1.5f, m => { m.ten = p.owner; m.delay = 0.5f; m.dan = p.Shot("cau"); });
        beast.GetComponent<MonsterBa>().bann = p.Child("bann", new Vector3(0.5f, 0), beast).transform;
        p.Set("Maskk", Engine.Prefab(beast));
        p.Set("Wofl", p.Zone<creepDuoi>("cau", 1.5f, 1, c => { c.ten = p.owner; c.speed = 8; }));
    }
}
