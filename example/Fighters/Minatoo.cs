using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 (it raises sk2) a clone that comes out of a puff of smoke and runs ahead,
    /// skill 2 (it raises sk1) a charging strike, skill 3 five teleport cuts onto the foe with the
    /// danhhh blade and the chop sound, then a strike on landing.</summary>
    static void Minatoo(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau");
        p.Hitbox(p.root, "skil3", "cau");
        p.Blade("danhhh", 0, 1, 1, "danh");
        var chop = p.Child("chop", Vector3.zero);
        chop.AddComponent<AudioSource>();
        p.Set("chop", chop);
        p.Set("skil1", p.Zone<creepDuoi>("danh", 1.4f, 2.5f, c => { c.ten = p.owner; c.speed = 8; }));
    }
}
