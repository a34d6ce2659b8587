using UnityEngine;

public partial class Prefabs
{
    static void Gaaraa(Prefabs p)
    {
    }
}
