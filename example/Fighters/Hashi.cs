using System.Linq;
using UnityEngine;

public partial class Prefabs
{
    /// <summary>Wood: skill 1 spikes around him, skill 2 a forest over the whole ground that holds,
    /// skill 3 the wood armour form that strikes with the attack; skill 2 in that form raises the
    /// Buddha (Phatt), whose hands shoot from seven points (RanBan), while the armour's "skil2"
    /// clip strikes.</summary>
    static void Hashi(Prefabs p)
    {
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f, x: 0.7f, w: 1);
        p.Hitbox(giap, "skil2", "cau", x: 0.8f, w: 1.2f, h: 1.2f);
        var phatt = p.Child("Phatt", new Vector3(0, 0.5f), active: false);
        var hands = phatt.AddComponent<RanBan>();
        hands.dan = p.Shot("cau");
        hands.bann = Enumerable.Range(0, 7).Select(i => p.Child("bann" + i, new Vector3(0.5f, 0.15f * i - 0.45f), phatt).transform).ToArray();
        p.Set("Phatt", phatt);
        p.Set("skil1", p.Blast("cau", 5, 3, 0.6f));
        p.Set("skil2", p.Blast("box", 30, 2, 1.5f));
    }
}
