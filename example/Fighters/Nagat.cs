using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a summoned beast that comes out of smoke and charges ahead, skill 2 a push
    /// that blows away all around the body, skill 3 a summoned shooter that fires once.</summary>
    static void Nagat(Prefabs p)
    {
        p.Set("skil1", p.Zone<creepDuoi>("danh", 2, 1.5f, c => { c.ten = p.owner; c.speed = 8; }));
        p.Set("skil2", p.Blast("bay", 7, 4));
        p.Set("skil3", p.Summon(2, 2.5f));
    }
}
