using UnityEngine;

public partial class Prefabs
{
    static void Hashi(Prefabs p)
    {
    }
}
