using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a fire ball, skill 2 a burst in front that throws, skill 3 the long staff
    /// held out while he stands.</summary>
    static void rdHokage(Prefabs p)
    {
        p.Set("skil1", p.Shot("cau"));
        p.Set("skil2", p.Blast("bay", 3, 2.5f));
        p.Hitbox(p.root, "skil3", "cau", x: 0.75f, w: 1.2f, h: 0.4f);
    }
}
