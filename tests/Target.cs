using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A standing fighter-sized target made by the tests: it records each hit that hurts
/// its side (triggers and solid bodies, by tag, as the fighters take them).</summary>
public class Target : MonoBehaviour
{
    public string[] hurts;
    public List<string> hits = new List<string>();

    void OnTriggerEnter2D(Collider2D col) => Took(col.tag);
    void OnTriggerStay2D(Collider2D col) => Took(col.tag);
    void OnCollisionEnter2D(Collision2D col) => Took(col.gameObject.tag);

    void Took(string tag)
    {
        if (hurts.Contains(tag)) hits.Add(tag);
    }

    /// <summary>A target of the enemy side ("ene") or of the player side ("pla").</summary>
    public static Target Make(string side, Vector3 at)
    {
        var g = new GameObject("target") { tag = side, layer = side == "ene" ? Prefabs.EneLayer : Prefabs.PlaLayer };
        g.transform.position = at;
        g.transform.localScale = new Vector3(2.8f, 2.9f, 1);
        g.AddComponent<Rigidbody2D>().gravityScale = 3;
        g.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        var t = g.AddComponent<Target>();
        string s = side == "ene" ? "" : "1";
        t.hurts = new[] { "danh", "cau", "box", "bay" }.Select(x => x + s).ToArray();
        return t;
    }
}
