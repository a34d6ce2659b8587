using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a water dragon shown by its clip, over the water (song, the plain harmless effect);
    /// skill 2 two flying slashes; skill 3 a water swirl around the body, again and again.</summary>
    static void zaBu(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau");
        p.Set("skil2", p.Shot("cau"));
        p.Set("skil3", p.Blast("danh", 3, 3));
    }
}
