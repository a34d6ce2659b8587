using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 (from the top of a jump) a fan of three shots down and forward, skill 2 a
    /// slow fireball that bursts on what it meets (tobizDan), skill 3 a close burst in front.</summary>
    static void Tobi(Prefabs p)
    {
        p.Scale(2.5f, 2.5f);
        p.Set("skil1", p.Shot("cau", 14, 0));
        p.Set("skil11", p.Shot("cau", 12, -7));
        p.Set("skil111", p.Shot("cau", 7, -12));
        p.Set("skil2", p.Zone<tobizDan>("cau", 1.5f, 1.5f, d =>
        {
            d.ten = p.owner;
            d.speed = 8;
            d.n = p.side == "" ? 1 : 2;
            d.expo = p.Blast("cau", 3, 3);
        }));
        p.Set("skil3", p.Blast("cau", 4, 3, 0.6f));
    }
}
