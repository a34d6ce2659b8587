using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 rises and rains paper shots down ahead from two points (cek1, cek11);
    /// skill 2 a paper shot ahead; skill 3 rises and drops a paper bomb (FallSky) that bursts
    /// on the ground.</summary>
    static void KoNaN(Prefabs p)
    {
        // The prefab's scale is the 2.6 its scripts turn it to;
        // the body keeps a fighter's size (1.4 by 2.9), with the feet at its foot.
        p.root.transform.localScale = new Vector3(2.6f, 2.6f, 1);
        p.root.GetComponent<BoxCollider2D>().size = new Vector2(1.4f / 2.6f, 2.9f / 2.6f);
        ((Transform)p.Get("cek")).localPosition = new Vector3(0, -1.45f / 2.6f);
        ((Transform)p.Get("cek1")).localPosition = new Vector3(0.5f, 0.2f);
        ((Transform)p.Get("cek11")).localPosition = new Vector3(0.3f, -0.2f);
        p.Set("skil1", p.Zone<PaperBull>("cau", 0.6f, 0.6f, b =>
            { b.ten = p.owner; b.speed = 5; b.jump = -10; b.Goc0 = -63; b.Goc = 63; }));
        p.Set("skil2", p.Shot("cau", 14));
        var bomb = p.Zone<FallSky>("cau", 1, 1, f => f.expo = p.Blast("cau", 4, 3));
        bomb.GetComponent<Rigidbody2D>().gravityScale = 1;
        bomb.AddComponent<BoxCollider2D>().size = new Vector2(1, 1); // solid: it lands on the ground
        p.Set("skil3", bomb);
    }
}
