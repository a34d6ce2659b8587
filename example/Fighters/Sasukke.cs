using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a charging strike, skill 2 a clip, skill 3 the armour form: it strikes with
    /// the attack, shoots with skill 1 and shows the skil2 blade with skill 2.</summary>
    static void Sasukke(Prefabs p)
    {
        p.Hitbox(p.root, "skil1", "cau");
        p.Hitbox(p.root, "skil2", "cau");
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        var sword = p.Hitbox(giap, "attack", "danh", 0.3f);
        sword.transform.localPosition = new Vector3(0.7f, 0);
        sword.GetComponent<BoxCollider2D>().size = new Vector2(1, 1.2f);
        p.Set("skil1", p.Shot("cau"));
        var blade = p.Child("skil2", new Vector3(0.8f, 0), active: false);
        blade.tag = "cau" + p.side;
        var c = blade.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(1, 1);
        p.Set("skil2", blade);
    }
}
