using UnityEngine;

public partial class Prefabs
{
    static void Tsunadde(Prefabs p)
    {
    }
}
