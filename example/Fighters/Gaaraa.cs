using UnityEngine;

public partial class Prefabs
{
    /// <summary>Sand: skill 1 a sand shot, skill 2 a sand coffin rising in front that holds, skill
    /// 3 the sand armour form whose sand strikes with the attack.</summary>
    static void Gaaraa(Prefabs p)
    {
        var giap = p.Part(p.Has("Giap") ? "Giap" : "Giaapp", "skil3");
        p.Hitbox(giap, "attack", "danh", 0.3f, x: 0.7f, w: 1);
        p.Set("skil1", p.Shot("cau"));
        ((Transform)p.Get("cek2")).localPosition = new Vector3(1, 0);
        p.Set("skil2", p.Blast("box", 3, 3, 1));
    }
}
