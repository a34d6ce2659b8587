using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 rises and rains paper shots down ahead from two points (cek1, cek11);
    /// skill 2 a paper shot ahead; skill 3 rises and drops a paper bomb (FallSky) that bursts
    /// on the ground.</summary>
    static void KoNaN(Prefabs p)
    {
        p.Scale(2.6f, 2.6f);
        ((Transform)p.Get("cek1")).localPosition = new Vector3(0.5f, 0.2f);
        ((Transform)p.Get("cek11")).localPosition = new Vector3(0.3f, -0.2f);
        p.Set("skil1", p.Zone<PaperBull>("cau", 0.6f, 0.6f, b =>
            { b.ten = p.owner; b.speed = 5; b.jump = -10; b.Goc0 = -63; b.Goc = 63; }));
        p.Set("skil2", p.Shot("cau", 14));
        p.Set("skil3", p.Falling("cau", 1, 1, 1, p.Blast("cau", 4, 3)));
    }
}
