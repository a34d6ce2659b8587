using UnityEngine;

public partial class Prefabs
{
    static void Kakuz(Prefabs p)
    {
    }
}
