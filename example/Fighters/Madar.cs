using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 the fire that its clip shows in front; skill 2 a fire shot; skill 3 the
    /// armour form (Giap / Giaapp, with the figure susa in it) that strikes on "attack", and in
    /// which skill 1 shows the skil1 blade and skill 2 makes susa run and drops a meteor (skil22,
    /// FallSky) five units ahead.</summary>
    static void Madar(Prefabs p)
    {
        // The prefab's scale is the 2.2 by 2.4 its scripts turn it to;
        // the body keeps a fighter's size (1.4 by 2.9), with the feet at its foot.
        p.root.transform.localScale = new Vector3(2.2f, 2.4f, 1);
        p.root.GetComponent<BoxCollider2D>().size = new Vector2(1.4f / 2.2f, 2.9f / 2.4f);
        ((Transform)p.Get("cek")).localPosition = new Vector3(0, -1.45f / 2.4f);
        var fire = p.Hitbox(p.root, "skil1", "cau");
        fire.transform.localPosition = new Vector3(0.8f, 0);
        fire.GetComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.8f);
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f);
        var susa = p.Child("susa", Vector3.zero, giap);
        p.Hitbox(susa, "run", "cau", 0.5f);
        p.Set("susa", susa);
        var blade = p.Child("skil1", new Vector3(0.9f, 0), active: false);
        blade.tag = "cau" + p.side;
        var c = blade.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(1.4f, 1);
        p.Set("skil1", blade);
        p.Set("skil2", p.Shot("cau"));
        var meteor = p.Zone<FallSky>("cau", 2, 2, f => f.expo = p.Blast("cau", 6, 4));
        meteor.GetComponent<Rigidbody2D>().gravityScale = 2;
        meteor.AddComponent<BoxCollider2D>().size = new Vector2(2, 2); // solid: it lands on the ground
        p.Set("skil22", meteor);
    }
}
