using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a strike clip (and, in the armour, the armour's blade skil1), skill 2 a
    /// volley of four shots, skill 3 the armour (Giap, Giaapp for the computer) that strikes
    /// through the attack.</summary>
    static void ShiS(Prefabs p)
    {
        p.root.transform.localScale = new Vector3(2.5f, 2.5f, 1); // the scale its scripts turn it with
        p.Hitbox(p.root, "skil1", "cau");
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        var hit = p.Hitbox(giap, "attack", "danh", 0.3f);
        hit.transform.localPosition = new Vector3(0.6f, 0.1f);
        hit.GetComponent<BoxCollider2D>().size = new Vector2(1, 1.2f);
        var blade = p.Child("skil1", new Vector3(0.8f, 0.1f), active: false);
        blade.tag = "cau" + p.side;
        var c = blade.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(1.2f, 1.4f);
        p.Set("skil1", blade);
        p.Set("skil2", p.Shot("cau", 14));
    }
}
