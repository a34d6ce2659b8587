using UnityEngine;

public partial class Prefabs
{
    /// <summary>Skill 1 the ball carried on the dash (or the form's leap), skill 2 the stream that
    /// is spat for two seconds, both shown by their clips and hidden by the script when the form
    /// ends; skill 3 the form, and the toad summoned at his feet that chases the foe (cocDanh).</summary>
    static void Jiraiyya(Prefabs p)
    {
        p.Set("skil1", p.Hitbox(p.root, "skil1", "cau"));
        var stream = p.Hitbox(p.root, "skil2", "cau");
        stream.transform.localPosition = new Vector3(1, 0);
        stream.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.6f);
        p.Set("skil2", stream);
        var toad = p.Zone<cocDanh>("cau", 1, 1, c => { c.speed = 5; c.n = p.side == "" ? 1 : 2; });
        toad.transform.localScale = new Vector3(1.7f, 1.7f, 1);
        p.Set("skil3", toad);
    }
}
