using UnityEngine;

public partial class Prefabs
{
    static void Danzoz(Prefabs p)
    {
    }
}
