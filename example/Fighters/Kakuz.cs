using UnityEngine;

public partial class Prefabs
{
    /// <summary>The three masks' shots (skil1, skil2, skil3) from three points one over another
    /// in front (cek1 top to cek3 bottom), each after a harmless puff khoi1: skill 1 the first,
    /// skill 2 the second and third, skill 3 all three in turn.</summary>
    static void Kakuz(Prefabs p)
    {
        p.Scale(2.7f, 2.7f);
        ((Transform)p.Get("cek1")).localPosition = new Vector3(0.5f, 0.25f);
        ((Transform)p.Get("cek2")).localPosition = new Vector3(0.5f, 0);
        ((Transform)p.Get("cek3")).localPosition = new Vector3(0.5f, -0.25f);
        p.Set("skil1", p.Shot("cau"));
        p.Set("skil2", p.Shot("cau"));
        p.Set("skil3", p.Shot("cau"));
    }
}
