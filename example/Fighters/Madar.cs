using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 the fire that its clip shows in front; skill 2 a fire shot; skill 3 the
    /// armour form (Giap / Giaapp, with the figure susa in it) that strikes on "attack", and in
    /// which skill 1 shows the dragon skil1 that breathes fire shots (rongBan) and skill 2 makes
    /// susa run and drops a meteor (skil22, FallSky) five units ahead.</summary>
    static void Madar(Prefabs p)
    {
        p.Scale(2.2f, 2.4f);
        p.Hitbox(p.root, "skil1", "cau", x: 0.8f, w: 1.2f);
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f);
        var susa = p.Child("susa", Vector3.zero, giap);
        p.Hitbox(susa, "run", "cau", 0.5f);
        p.Set("susa", susa);
        var dragon = p.Child("skil1", new Vector3(0.5f, 0), active: false).AddComponent<rongBan>();
        dragon.dan = p.Shot("cau");
        dragon.bann = p.Child("bann", new Vector3(0.4f, 0), dragon.gameObject).transform;
        p.Set("skil1", dragon.gameObject);
        p.Set("skil2", p.Shot("cau"));
        p.Set("skil22", p.Falling("cau", 2, 2, 2, p.Blast("cau", 6, 4)));
    }
}
