using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 a shark shot, skill 2 two close strikes in front half a second apart
    /// with a lunge, skill 3 a stream of fifteen shark shots from the body; the water song that
    /// skills 1 and 3 lay at the middle of the ground is harmless.</summary>
    static void Kisam(Prefabs p)
    {
        // The prefab's scale is the 3 its scripts turn it to;
        // the body keeps a fighter's size (1.4 by 2.9), with the feet at its foot.
        p.root.transform.localScale = new Vector3(3f, 3f, 1);
        p.root.GetComponent<BoxCollider2D>().size = new Vector2(1.4f / 3f, 2.9f / 3f);
        ((Transform)p.Get("cek")).localPosition = new Vector3(0, -1.45f / 3f);
        p.Set("skil1", p.Shot("cau"));
        p.Set("skil2", p.Blast("cau", 2, 1.5f, 0.3f));
        p.Set("skil3", p.Shot("cau"));
    }
}
