using UnityEngine;

public partial class Prefabs
{
    static void Madar(Prefabs p)
    {
    }
}
