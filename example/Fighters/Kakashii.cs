using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 the charged dash, skill 2 a strike clip, skill 3 the eye (mat), the warp on
    /// the target (Kamu) and the blades (sett) that fall on it.</summary>
    static void Kakashii(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau");
        p.Hitbox(p.root, "skil2", "cau", 0.7f);
        p.Set("mat", p.Child("mat", new Vector3(0.1f, 0.3f), active: false));
        var kamu = p.side == "" ? p.Zone<kamuii>(null, 1, 1, k => { }) : p.Zone<kamui2>(null, 1, 1, k => { });
        var life = kamu.AddComponent<JuBiBi>();
        life.chet = 0.5f;
        life.ten = p.owner;
        p.Set("Kamu", kamu);
        p.Set("sett", p.Falling("cau", 0.5f, 1, 3, p.Blast(null, 2, 2)));
    }
}
