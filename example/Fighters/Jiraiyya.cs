using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 the ball carried on the dash (or the form's leap), skill 2 the stream that
    /// is spat for two seconds, both shown by their clips and hidden by the script when the form
    /// ends; skill 3 the summoning smoke at the feet and the form.</summary>
    static void Jiraiyya(Prefabs p)
    {
        p.Set("skil1", p.Hitbox(p.root, "skil1", "cau"));
        var stream = p.Hitbox(p.root, "skil2", "cau");
        stream.transform.localPosition = new Vector3(1, 0);
        stream.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.6f);
        p.Set("skil2", stream);
        p.Set("skil3", p.Blast(null, 3, 3, 1));
    }
}
