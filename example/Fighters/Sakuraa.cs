using UnityEngine;

public partial class Prefabs
{
    static void Sakuraa(Prefabs p)
    {
    }
}
