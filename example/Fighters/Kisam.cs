using UnityEngine;

public partial class Prefabs
{
    static void Kisam(Prefabs p)
    {
    }
}
