using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a shark shot, skill 2 two close strikes in front half a second apart
    /// with a lunge, skill 3 a stream of fifteen shark shots from the body; the water song that
    /// skills 1 and 3 lay at the middle of the ground is harmless.</summary>
    static void Kisam(Prefabs p)
    {
        p.Scale(3f, 3f);
        p.Set("skil1", p.Shot("cau"));
        p.Set("skil2", p.Blast("cau", 2, 1.5f, 0.3f));
        p.Set("skil3", p.Shot("cau"));
    }
}
