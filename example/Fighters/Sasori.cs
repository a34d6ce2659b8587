using UnityEngine;

public partial class Prefabs
{
    /// <summary>The puppet Kage stands at vitri and strikes with its own Animator ("att", and "sk"
    /// for skill 1); skill 2 a shot, skill 3 volleys of needles from three points.</summary>
    static void Sasori(Prefabs p)
    {
        var kage = p.Child("Kage", ((Transform)p.Get("vitri")).localPosition);
        kage.AddComponent<Animator>();
        p.Hitbox(kage, "att", "danh");
        p.Hitbox(kage, "sk", "cau");
        p.Set("Kage", kage);
        p.Set("skil2", p.Shot("cau"));
        ((Transform)p.Get("ce31")).localPosition = new Vector3(0.5f, 0.3f);
        ((Transform)p.Get("ce33")).localPosition = new Vector3(0.5f, -0.3f);
        foreach (var f in new[] { "sk31", "sk32", "sk33" }) p.Set(f, p.Shot("danh", 14));
    }
}
