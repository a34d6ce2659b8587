using UnityEngine;

public partial class Prefabs
{
    static void Itachhii(Prefabs p)
    {
    }
}
