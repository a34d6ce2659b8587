using UnityEngine;

public partial class Prefabs
{
    /// <summary>Wood: skill 1 spikes around him, skill 2 a forest over the whole ground that holds,
    /// skill 3 the wood armour form that strikes with the attack; skill 2 in that form raises the
    /// Buddha (Phatt) while the armour's "skil2" clip strikes.</summary>
    static void Hashi(Prefabs p)
    {
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        var fist = p.Hitbox(giap, "attack", "danh", 0.3f);
        fist.transform.localPosition = new Vector3(0.7f, 0);
        fist.GetComponent<BoxCollider2D>().size = new Vector2(1, 0.8f);
        var hands = p.Hitbox(giap, "skil2", "cau");
        hands.transform.localPosition = new Vector3(0.8f, 0);
        hands.GetComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
        p.Set("Phatt", p.Child("Phatt", new Vector3(0, 0.5f), active: false));
        p.Set("skil1", p.Blast("cau", 5, 3, 0.6f));
        p.Set("skil2", p.Blast("box", 30, 2, 1.5f));
    }
}
