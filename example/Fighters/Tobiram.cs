using UnityEngine;

public partial class Prefabs
{
    static void Tobiram(Prefabs p)
    {
    }
}
