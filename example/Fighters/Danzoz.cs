using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a wind strike shown by the "skil1" clip, skill 2 a creature summoned in
    /// smoke that runs ahead along the ground, skill 3 a guard that leaves hits aside while he
    /// strikes through his attack.</summary>
    static void Danzoz(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau", x: 0.6f, w: 1);
        var summon = p.Zone<creepDuoi>("cau", 2, 2, c => { c.ten = p.owner; c.speed = 8; });
        // Skill 2 keeps the prefab's own height: standing on the ground.
        summon.transform.position = new Vector3(0, -3.5f, 0);
        p.Set("skil2", summon);
    }
}
