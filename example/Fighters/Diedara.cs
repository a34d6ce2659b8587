using UnityEngine;

public partial class Prefabs
{
    /// <summary>Clay: skill 1 a blast around him, skill 2 a clay bird flying ahead that explodes
    /// on what it meets (diving from the air while he rides), skill 3 the ride on a clay bird,
    /// floating, dropping bombs through his attack and blowing the bird up at the end.</summary>
    static void Diedara(Prefabs p)
    {
        // The smoke puffs are only seen: no collider, so that the clay birds beside them do not
        // go off on them.
        var smoke = p.Blast(null, 1, 1, 1);
        smoke.GetComponent<BoxCollider2D>().enabled = false;
        p.Set("khoi1", smoke);
        p.Set("khoi2", smoke);
        int n = p.side == "" ? 1 : 2;
        var expo = p.Blast("cau", 3, 3);
        p.Set("skil1", p.Blast("cau", 4, 3));
        p.Set("skil2", p.Zone<tobizDan>("cau", 1, 1, b => { b.ten = p.owner; b.speed = 10; b.n = n; b.expo = expo; }));
        p.Set("skil22", p.Zone<tobizDan>("cau", 1, 1, b => { b.ten = p.owner; b.speed = 8; b.jump = -6; b.n = n; b.expo = expo; }));
        // Attacking while riding: a bomb falls under him and goes off where it lands, another is
        // thrown ahead and down.
        p.Set("attt1", p.Falling("cau", 1, 1, 2, expo));
        p.Set("attt2", p.Shot("cau", 8, -3));
        p.Set("skil3", p.Blast("cau", 5, 5));
    }
}
