using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skills 1 and 2 shots (the scripts' "Daan"), the second bigger and slower; skill 3
    /// a stance whose clip strikes ahead for its 5 seconds.</summary>
    static void Orochim(Prefabs p)
    {
        p.Hitbox(p.root, "skil3", "cau", x: 0.7f, w: 1);
        p.Set("skil1", p.Shot("cau"));
        p.Set("skil2", p.Zone<PaperBull>("cau", 2, 2, b => { b.ten = p.owner; b.speed = 8; }));
    }
}
